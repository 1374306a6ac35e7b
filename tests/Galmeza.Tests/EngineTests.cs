using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Galmeza.Tests
{
	/// <summary>The engine stand-in's rules the game relies on: lifecycle order, Instantiate remapping, nested coroutines.</summary>
	public class EngineTests
	{
		static readonly List<string> Log = new List<string>();

		class Probe : MonoBehaviour
		{
			public Probe other;
			public Transform child;
			void Awake() { Log.Add("Awake " + (other == this)); }
			void OnEnable() { Log.Add("OnEnable"); }
			void Start() { Log.Add("Start"); }
			void Update() { Log.Add("Update " + Time.frameCount); }
			void OnDisable() { Log.Add("OnDisable"); }
			void OnDestroy() { Log.Add("OnDestroy"); }
			public void Clicked() { Log.Add("Clicked " + name); }

			public IEnumerator Outer()
			{
				Log.Add("outer " + Time.frameCount);
				yield return Nested();
				Log.Add("nested done " + Time.frameCount);
				yield return StartCoroutine(Inner());
				Log.Add("outer done " + Time.frameCount);
			}
			IEnumerator Nested() { yield return new WaitForSeconds(0.1f); Log.Add("waited " + Time.frameCount); }
			IEnumerator Inner() { yield return null; yield return new WaitForEndOfFrame(); Log.Add("inner " + Time.frameCount); }
		}

		[Fact]
		public void LifecycleRunsInUnitysOrderOnlyWhileActive()
		{
			EngineHost.Reset(); Log.Clear();
			var go = new GameObject("A");
			go.SetActive(false);
			var p = go.AddComponent<Probe>();
			p.other = p;
			Assert.Empty(Log);
			go.SetActive(true);
			EngineHost.RunFrame();
			go.SetActive(false);
			EngineHost.RunFrame();
			Object.Destroy(go);
			Assert.True(go != null);
			EngineHost.RunFrame();
			Assert.True(go == null && p == null);
			Assert.Equal(new[] { "Awake True", "OnEnable", "Start", "Update 1", "OnDisable", "OnDestroy" }, Log);
		}

		[Fact]
		public void InstantiatePointsReferencesAndListenersInsideTheCopyAtTheCopy()
		{
			EngineHost.Reset(); Log.Clear();
			var template = EngineHost.NewPrefab("Item");
			var p = template.AddComponent<Probe>();
			var button = new GameObject("Button").AddComponent<Button>();
			button.transform.SetParent(template.transform);
			p.child = button.transform;
			p.other = p;
			button.onClick.AddListener(p.Clicked);
			Assert.Empty(Log);

			var copy = Object.Instantiate(p);
			Assert.Equal("Item(Clone)", copy.name);
			Assert.Same(copy, copy.other);
			Assert.Same(copy.transform.GetChild(0), copy.child);
			copy.child.GetComponent<Button>().onClick.Invoke();
			Assert.Equal(new[] { "Awake True", "OnEnable", "Clicked Item(Clone)" }, Log);
			Assert.DoesNotContain(template, EngineHost.RootObjects);
		}

		[Fact]
		public void NestedCoroutinesRunToTheirEndBeforeTheOuterGoesOnAndStopWithTheObject()
		{
			EngineHost.Reset(); Log.Clear();
			var p = new GameObject("C").AddComponent<Probe>();
			p.enabled = false;
			Log.Clear();
			p.StartCoroutine(p.Outer());
			EngineHost.RunSeconds(0.5f);
			Assert.Equal(new[] { "outer 0", "waited 3", "nested done 3", "inner 4", "outer done 4" }, Log);

			Log.Clear();
			p.StartCoroutine(p.Outer());
			p.gameObject.SetActive(false);
			p.gameObject.SetActive(true);
			EngineHost.RunSeconds(0.5f);
			Assert.Equal(new[] { "outer 15" }, Log);
		}
	}
}
