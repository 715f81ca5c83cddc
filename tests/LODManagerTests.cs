/*
 * Checks how LODManager picks a detail level from the screen width, memory, cores and graphics
 * chip, stores it in player prefs, and applies it to quality settings, shaders, terrain, camera
 * clip, fog, audio and lights. The SystemInfo and Screen statics outlast each test, so every test
 * sets the machine first.
 */
using UnityEngine;
using Xunit;

public class LODManagerTests
{
	/// <summary>
	/// Writes the stub's internal setters so a test can stand in any machine.
	/// </summary>
	static void Machine(int ram, int cores, string vendor = "none", string device = "none")
	{
		SystemInfo.systemMemorySize = ram;
		SystemInfo.processorCount = cores;
		SystemInfo.graphicsDeviceVendor = vendor;
		SystemInfo.graphicsDeviceName = device;
	}

	static int Calculate(int width, int ram, int cores, string vendor = "none", string device = "none")
	{
		Screen.width = width;
		Screen.height = 600;
		Machine(ram, cores, vendor, device);
		return LODManager.Calculate();
	}

	[Fact]
	public void AStoredLevelWinsElseTheCalculatedOneIsStored()
	{
		Machine(512, 2);
		LODManager.LOD = -1;
		PlayerPrefs.SetInt("LOD", 5);
		Play.Load(1, 1280);
		Assert.Equal(5, LODManager.LOD);

		LODManager.LOD = -1;
		// With no level set, 1280 wide, 512 MB and 2 cores give level 2, which is written back
		// under "LOD".
		Play.Load(1, 1280);
		Assert.Equal(2, LODManager.LOD);
		Assert.Equal(2, PlayerPrefs.GetInt("LOD", -1));
	}

	[Fact]
	public void CalculateGuessesFromScreenMemoryAndCores()
	{
		// Width sets most of the level: 640 gives 0, 1024 gives 1, 1280 gives 2 even on one core,
		// and 1920 gives 4, or 3 with only 300 MB.
		Assert.Equal(0, Calculate(640, 512, 2));
		Assert.Equal(1, Calculate(1024, 512, 2));
		Assert.Equal(2, Calculate(1280, 2048, 1));
		Assert.Equal(3, Calculate(1920, 300, 4));
		Assert.Equal(4, Calculate(1920, 2048, 4));
		Assert.Equal(0, Calculate(640, 256, 1));
		// Only an ARM vendor with a Mali-400 MP lifts the lowest machine to 1; another Mali or
		// another vendor does not.
		Assert.Equal(1, Calculate(640, 256, 1, "ARM", "Mali-400 MP"));
		Assert.Equal(0, Calculate(640, 256, 1, "ARM", "Mali-300"));
		Assert.Equal(0, Calculate(640, 256, 1, "Other", "Mali-400 MP"));
	}

	[Fact]
	public void AwakeAndStartApplyTheLevel()
	{
		string[] names = { "Fast", "Simple", "Simple", "Custom3", "Custom4", "Custom5" };
		int[] shaderLOD = { 199, 299, 299, 399, 499, 999 };
		int[] baseMap = { 512, 1024, 1024, 1024, 2048, 2048 };
		QualitySettings.SetQualityLevel(0);
		QualitySettings.antiAliasing = 8;
		for (int lod = 0; lod <= 5; lod++)
		{
			LODManager.LOD = lod;
			Play.Load(1);
			Assert.Equal(names[lod], QualitySettings.names[QualitySettings.GetQualityLevel()]);
			// The stub's SetQualityLevel reloads antiAliasing from the file, so the expected 8
			// means changing the quality level keeps the earlier setting.
			Assert.Equal(8, QualitySettings.antiAliasing);
			Assert.Equal(shaderLOD[lod], Shader.globalMaximumLOD);
			Assert.Equal(lod > 0, GameObject.FindGameObjectWithTag("Projector").GetComponent<Projector>().enabled);
			Assert.Equal(baseMap[lod], Terrain.activeTerrain.terrainData.baseMapResolution);
			// From level 2 up trees reach 1% past the camera's far clip; below, trees get 0.
			Assert.Equal(lod < 2 ? 0 : 1.01f * Camera.main.farClipPlane, Terrain.activeTerrain.treeDistance);
		}
	}

	[Fact]
	public void ClipTreesAndFogFollowTheLevelAndTimeOfDay()
	{
		Play.Load(1);
		// level, night, far clip, tree distance, fog density
		float[,] cases = {
			{ 1, 1, 300, 0, 0.00525f },
			{ 2, 0, 400, 425, 0.004f },
			{ 3, 0.5f, 412.5f, 437.5f, 0.004125f },
			{ 4, 0, 525, 550, 0.003f },
			{ 5, 1, 375, 400, 0.0045f },
			{ 7, 1, 450, 475, 0.00475f } };
		// Tree distance runs 25 past the far clip from level 2 up and is 0 at level 1; level 7,
		// beyond the 0 to 5 used elsewhere, still gets its own 450 at night.
		for (int i = 0; i < cases.GetLength(0); i++)
		{
			LODManager.LOD = (int)cases[i, 0];
			LODManager.SetClipForTimeOfDay(cases[i, 1]);
			Assert.Equal(cases[i, 2], Camera.main.farClipPlane, 3);
			Assert.Equal(cases[i, 3], Terrain.activeTerrain.treeDistance, 3);
			Assert.Equal(FogMode.ExponentialSquared, RenderSettings.fogMode);
			Assert.Equal(cases[i, 4], RenderSettings.fogDensity, 6);
		}

		// Level 0 uses linear fog from half the far clip to all of it: 150 to 300.
		LODManager.LOD = 0;
		LODManager.SetClipForTimeOfDay(1);
		Assert.Equal(300, Camera.main.farClipPlane);
		Assert.Equal(0, Terrain.activeTerrain.treeDistance);
		Assert.Equal(FogMode.Linear, RenderSettings.fogMode);
		Assert.Equal(150, RenderSettings.fogStartDistance);
		Assert.Equal(300, RenderSettings.fogEndDistance);
	}

	[Fact]
	public void QueriesFollowTheLevel()
	{
		int[] audio = { 50, 80, 80, 100, 100, 100 };
		LODHeadlightDetail[] headlights = { LODHeadlightDetail.None, LODHeadlightDetail.PlayerPixel, LODHeadlightDetail.PlayerPixel,
			LODHeadlightDetail.AIPixel, LODHeadlightDetail.PlayerCookie, LODHeadlightDetail.PlayerCookie };
		QualitySettings.antiAliasing = 0;
		for (int lod = 0; lod <= 5; lod++)
		{
			LODManager.LOD = lod;
			Play.Load(1);
			Assert.Equal(audio[lod], LODManager.AudioDistance());
			Assert.Equal(lod >= 4, LODManager.FullEmitters());
			Assert.Equal(lod > 0, LODManager.BrakeLights());
			Assert.Equal(headlights[lod], LODManager.HeadlightDetail());
			// With antiAliasing 0 only level 5 needs a restart; with 2, level 4 does and level 5
			// does not.
			Assert.Equal(lod == 5, LODManager.WouldNeedRestart(lod));
		}
		QualitySettings.antiAliasing = 2;
		Assert.False(LODManager.WouldNeedRestart(5));
		Assert.True(LODManager.WouldNeedRestart(4));
	}

	[Fact]
	public void BlobShadowsForLevelZeroAndOldNvidiaBelow1920()
	{
		// Level 0 always uses blob shadows; at level 2 only an NVIDIA GeForce below 1920 wide, or
		// a Tegra 3 up to 1920, does.
		LODManager.LOD = 0;
		Machine(512, 2);
		Play.Load(1);
		Assert.True(LODManager.BlobShadows());

		LODManager.LOD = 2;
		Play.Load(1, 1280);
		Assert.False(LODManager.BlobShadows());
		Machine(512, 2, "NVIDIA Corporation", "GeForce");
		Play.Load(1, 1280);
		Assert.True(LODManager.BlobShadows());
		Play.Load(1, 1920);
		Assert.False(LODManager.BlobShadows());
		Machine(512, 2, "NVIDIA Corporation", "NVIDIA Tegra 3");
		Play.Load(1, 1920);
		Assert.True(LODManager.BlobShadows());
		Play.Load(1, 2048);
		Assert.False(LODManager.BlobShadows());
		// Puts back the plain machine so later tests don't see the NVIDIA values.
		Machine(512, 2);
	}
}
