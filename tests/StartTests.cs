/*
 * Checks startup, the camera and effects that follow the runner, mesh merging under City, and the
 * Utils tree searches. The first test follows the launch timeline by waits: the splash until about
 * a second in, then the menu camera and buttons, then the banner, with a full-screen ad only from
 * the second launch. The others read back transforms, mesh data, frame settings and search results
 * to check each feature's rule.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The start, the camera and effects, and Utils.</summary>
public class StartTests : GameTest
{
	[Fact]
	public void TheSplashLoadsTheGameWhoseMenuOpensWithABannerAndFromTheSecondLaunchAFullScreenAd()
	{
		Launch("wait 0.9");
		Assert.NotNull(GameObject.Find("Splash"));
		Run("wait 0.3");
		// The splash is gone between 0.9 s and 1.2 s, and the menu is not shown yet.
		Assert.Null(GameObject.Find("Splash"));
		Assert.False(OnScreen("MainUI"));
		Run("wait 1");
		Assert.Equal(new Vector3(2f, 3.5f, -38f), MMCamera_Controller.Instance.transform.position);
		Assert.True(OnScreen("MainUI/Btn_Play"));
		Run("wait 1");
		Assert.True(Printed("Ads: top banner shown"));
		Assert.False(Printed("full-screen"));

		Run("quit");
		Launch("wait 3");
		Assert.Equal(2, GameManager.Instance.GameLaunches);
		// The second launch is counted as 2 and brings a full-screen ad, which the first launch
		// never showed.
		Assert.True(Printed("Ads: full-screen ad shown"));
	}

	[Fact]
	public void CamerasAndEffectsFollowTheRunner()
	{
		StartRun("wait 0");
		Run("wait 1");
		Transform camera = CinematicManager.Instance.PlayerCamera;
		Assert.True(camera.gameObject.activeInHierarchy);
		Assert.False(CinematicManager.Instance.MainMenuCamera.gameObject.activeInHierarchy);
		// The player camera stays 10 units behind the runner and points at a spot one unit above
		// it.
		Assert.Equal(Runner.position.z - 10f, camera.position.z, 2);
		Vector3 toHead = (Runner.position + Vector3.up - camera.position).normalized;
		Assert.Equal(1f, Vector3.Dot(camera.rotation * Vector3.forward, toHead), 3);
		Transform light = GameObject.Find("PlayerLight").transform;
		Assert.True(Vector3.Dot(light.rotation * Vector3.forward, (Runner.position - light.position).normalized) > 0.99f);
		Assert.Equal(Runner.position, GameObject.Find("PlayerShadow").transform.position);

		Material water = GameObject.Find("Water").GetComponent<MeshRenderer>().material;
		Transform pivot = Runner.Find("PowerUpEffect").Find("Pivot_0A");
		float offset = water.GetTextureOffset("_MainTex").x;
		Quaternion spin = pivot.localRotation;
		Run("wait 1");
		// Water texture offset advances 0.1 per second of play.
		Assert.Equal(0.1f, water.GetTextureOffset("_MainTex").x - offset, 3);
		Assert.NotEqual(spin, pivot.localRotation);
		// The trail keeps a fixed offset of 2 on x from its spinning pivot.
		Assert.Equal(new Vector3(2f, 0f, 0f), pivot.Find("Trail_0A").localPosition);

		Assert.Contains("FPS: 30", Host.GuiLabels);
		Assert.Equal(30, Application.targetFrameRate);
		// Frame rate is pinned to 30 with vsync off, and the on-screen counter reads 30.
		Assert.Equal(0, QualitySettings.vSyncCount);
	}

	[Fact]
	public void MatItemMergesItsMeshesIntoOneSkinnedMeshWithTheGameMaterial()
	{
		Launch("wait 1.5");
		GameObject city = GameObject.Find("City");
		SkinnedMeshRenderer merged = city.GetComponent<SkinnedMeshRenderer>();
		Assert.Equal(72, merged.sharedMesh.vertices.Length);
		Assert.Equal(108, merged.sharedMesh.triangles.Length);
		// Three source meshes of 24 vertices and 36 indices each; entry 41 is the second mesh's
		// sixth index, shifted by the first mesh's 24 vertices to 27.
		Assert.Equal(24 + 3, merged.sharedMesh.triangles[36 + 5]);
		// The first vertex of each merged source mesh is bound to its own bone: 0, 1 and 2.
		Assert.Equal(new[] { 0, 1, 2 }, merged.sharedMesh.boneWeights.Where((w, i) => i % 24 == 0).Select(w => w.boneIndex0));
		Assert.Equal(3, merged.bones.Length);
		Assert.Equal("Mat_City", merged.material.name);
		// The source renderers are switched off, so only the merged mesh draws.
		Assert.All(city.transform.GetComponentsInChildren<MeshRenderer>(), r => Assert.False(r.enabled));
	}

	[Fact]
	public void UtilsFindChildrenByNameAndTagAndParentsByTag()
	{
		Launch();
		Transform section = ((GameObject)Resources.Load("InGame/Prefabs/Pf_Obstacles/Section_00")).transform;
		// The search by name includes the root itself and reaches nested children.
		Assert.Same(section, Utils.FindChildByName(section, "Section_00"));
		Assert.Equal("DynamicLoco", Utils.FindChildByName(section, "TriggerPrefab").parent.name);
		Assert.Null(Utils.FindChildByName(section, "Nothing"));

		Transform trains = Utils.FindChildByTag(section, "Loco_Parent");
		Assert.Equal("Trains", trains.name);
		Assert.Same(trains.gameObject, Utils.FindParentByTag(trains.GetChild(0), "Loco_Parent"));
		// The search for a parent by tag starts above the given transform, so a transform carrying
		// the tag does not find itself.
		Assert.Null(Utils.FindParentByTag(trains, "Loco_Parent"));
	}
}
