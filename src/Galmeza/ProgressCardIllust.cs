/*
 * Shows a card illustration that plays an Animator clip and fades through an alpha-mask material,
 * then destroys its own GameObject when disabled or when End runs.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Galmeza
{
    public class ProgressCardIllust : CustomMonoBehaviour
    {
        [SerializeField]
        Image cardIllust = null;

        [SerializeField]
        Material alphaMask = null;

        Animator progressAnimator;

        public string cardname { get; protected set; }

        public void Init(string assetName)
        {
            cardname = assetName;
            Texture2D Tex = ResourceManager.GetAsset<Texture2D>(assetName.ToLower());
            if (Tex != null)
            {
                cardIllust.sprite = Sprite.Create(Tex, new Rect(0, 0, Tex.width, Tex.height), new Vector2(.5f, .5f));
            }

            progressAnimator = GetComponent<Animator>();
            progressAnimator.Play("ProgressAnimation");

            // A fresh copy of the mask material lets this instance's _Alpha change without
            // touching the shared asset.
            cardIllust.material = new Material(alphaMask);

        }

        void End()
        {
            Destroy(gameObject);
        }


        void Update()
        {

        	// Each frame copies the Image color alpha into the material's _Alpha property, so the
        	// mask follows the color.
        	cardIllust.material.SetFloat("_Alpha", cardIllust.color.a);
        }

        void OnDisable()
        {
            Destroy(gameObject);
        }

    }
}
