/*
 * Checks that a LOD component shows at most one clone of its High, Mid or Low model, chosen by
 * camera distance scaled by LODMult. Each check moves the camera along z towards a tree at z 40
 * and runs one frame.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Parallelization is off assembly-wide, since all test classes share static state such as
/// EngineLoop.objects and LODMult.
/// </summary>
public class LODTests
{
	GameObject camera;
	GameObject tree;

	public LODTests()
	{
		// xUnit creates a fresh instance per test, so this reset runs before each one.
		EngineLoop.Reset();
		TheForestAtmosphere.LODMult = 1f;
		camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		tree = new GameObject("Tree");
		tree.transform.position = new Vector3(0f, 0f, 40f);
		LOD lod = tree.AddComponent<LOD>();
		lod.High = Model("High");
		lod.Mid = Model("Mid");
		lod.Low = Model("Low");
	}

	static Transform Model(string name)
	{
		GameObject model = new GameObject(name);
		model.SetActive(false);
		return model.transform;
	}

	string Shown(float z)
	{
		camera.transform.position = new Vector3(0f, 0f, z);
		EngineLoop.Frame();
		return string.Join(",", EngineLoop.objects.Where(o => o.name.EndsWith("(Clone)") && o.activeSelf).Select(o => o.name));
	}

	[Fact]
	public void TheModelFollowsTheCameraDistance()
	{
		// Distances 10 and 23 expect High, 40 Mid, 80 Low and 110 nothing; returning to 40 reuses
		// the Mid clone, so three clones exist.
		Assert.Equal("High(Clone)", Shown(30f));
		Assert.Equal("High(Clone)", Shown(17f));
		Assert.Equal("Mid(Clone)", Shown(0f));
		Assert.Equal("Low(Clone)", Shown(-40f));
		Assert.Equal("", Shown(-70f));
		Assert.Equal("Mid(Clone)", Shown(0f));
		Assert.Equal(3, EngineLoop.objects.Count(o => o.name.EndsWith("(Clone)")));
	}

	[Fact]
	public void LODMultScalesTheBands()
	{
		TheForestAtmosphere.LODMult = 2f;
		Assert.Equal("High(Clone)", Shown(5f));
		Assert.Equal("Mid(Clone)", Shown(-60f));
	}

	[Fact]
	public void TheTreeGoesWhenItsModelIsDestroyed()
	{
		Shown(30f);
		Object.Destroy(GameObject.Find("High(Clone)"));
		Shown(30f);
		Shown(30f);
		Assert.Null(GameObject.Find("Tree"));
		Assert.Equal("", Shown(-70f));
	}
}
