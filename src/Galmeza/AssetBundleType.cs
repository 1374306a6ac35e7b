/*
 * Names asset bundle categories in lowercase. Values are implicit and start at zero in declared
 * order, so appending keeps existing values while inserting shifts every one after it.
 */
namespace Galmeza
{
    public enum AssetBundleType
    {
        animationclip,
        background,
        cards,
        cutscene,
        logo,
        logosmall,
        hpcover,
        itemicon,
        effects,
        sceneeffect,
        sound,
        unit,
        warsbanner,
        gashabanner,
        gashabutton,
        gashastamp,
        weapon,
        textures,
        homebanner,
        cardanimation,
        tutorial,
        uibackground,
        shop,
        tutorialmask,
        emblem,
        clearemblem,
        gashaview,
        stepupgasha,
        titlebanner
    }
}
