/*
 * Chooses one global detail level, normally 0 to 5, and applies it to rendering, terrain, fog and
 * clip distance when a scene loads. The level is cached in a static field and persisted in
 * PlayerPrefs, and static queries let other code scale audio, emitters, headlights, brake lights
 * and shadows by it. Awake must run before Start and before the queries, because Awake loads or
 * calculates the level that they read.
 */
using UnityEngine;

public enum LODHeadlightDetail {
	None,
	PlayerPixel,
	AIPixel,
	PlayerCookie
}

public class LODManager : MonoBehaviour {
	static int 	width;
	static int 	ram;
	static int	cores;

	/// <summary>
	/// -1 means "not yet known": Awake first tries PlayerPrefs and then falls back to Calculate.
	/// </summary>
	static int 	m_LOD = -1;
	/// <summary>
	/// BlobShadows reads this flag, and Awake recomputes it on every scene load.
	/// </summary>
	static bool realtimeShadowSupport = true;
	
	static string PrefsKey = "LOD";
	
	public static int LOD {
		get {
			return m_LOD;
		}		
		set {
			SetLOD(value);
		}
	}

	void Awake () {
		// The -1 default keeps the unset state when no key has been stored.
		if (m_LOD < 0) {	// try registry
			m_LOD = PlayerPrefs.GetInt(PrefsKey, -1);
		}
		if (m_LOD < 0) {	// if unset, calculate
			SetLOD(Calculate());
		}
		realtimeShadowSupport = true;
		int width = Mathf.Max(Screen.width, Screen.height);
		// For example, an NVIDIA device whose longer side is 1280 loses realtime shadows. At
		// exactly 1920, only a Tegra 2 or Tegra 3 loses them.
		if (width <= 1920) {
			// eliminate old NVidia
			string vendor = SystemInfo.graphicsDeviceVendor.ToLower();
			string device = SystemInfo.graphicsDeviceName.ToLower();
			if (vendor.Contains("nvidia") || device.Contains("nvidia")) {
				if (width < 1920 || device.Contains("tegra 3") || device.Contains("tegra 2")) {
					// Screen too small, or too slow
					realtimeShadowSupport = false;
				}
			}
		}
		// Passing 0 applies the daytime clip distance and fog.
		SetClipForTimeOfDay(0);

		// Levels 1 and 2 share "Simple". If a name is missing from the project's quality list,
		// newQuality stays -1 and the quality level is left unchanged.
		string levelName = "Simple";
		if (m_LOD == 0) {
			levelName = "Fast";
		} else if (m_LOD == 3) {
			levelName = "Custom3";
		} else if (m_LOD == 4) {
			levelName = "Custom4";
		} else if (m_LOD > 4){
			levelName = "Custom5";
		}
		int oldQuality = QualitySettings.GetQualityLevel();
		int newQuality = -1;
		for (int i = 0; i < QualitySettings.names.Length; i++) {
            if (levelName == QualitySettings.names[i]) {
                newQuality = i;
			}
        }

		if (newQuality != -1 && newQuality != oldQuality) {
			// Switching the quality level can change antiAliasing, so the previous value is put
			// back. WouldNeedRestart compares against this kept value.
			int oldAA = QualitySettings.antiAliasing;
			QualitySettings.SetQualityLevel(newQuality);
			int newAA = QualitySettings.antiAliasing;
			if (oldAA != newAA) {
				QualitySettings.antiAliasing = oldAA;	// restore AA
			}
		}

		if (m_LOD < 1) {
			GameObject[] projectors = GameObject.FindGameObjectsWithTag("Projector");
			foreach (GameObject projector in projectors) {
				Projector p = projector.GetComponent<Projector>();
				p.enabled = false;
			}
		}

		// For example, level 3, or any level above 5, gives 399.
		int newLOD = 
			m_LOD == 0 ? 199 :
			m_LOD == 1 || m_LOD == 2 ? 299 :
				m_LOD == 4 ? 499 :
			m_LOD == 5 ? 999 : 399;
		Shader.globalMaximumLOD = newLOD;	// skip somewhat slow shader passes
		Application.targetFrameRate = 60;
	}

	void Start () {
		Terrain t = Terrain.activeTerrain;
		Camera camera = Camera.main;
		if (t) {	// prune unused scenery
			// Level 0 or 1 hides trees entirely. Otherwise trees draw just beyond the far clip
			// plane.
			if (m_LOD < 2) {
				t.treeDistance = 0;	// save draw calls
			} else if (camera) {
				t.treeDistance = 1.01f * camera.farClipPlane;
			}
			if (t.terrainData) {
				if (m_LOD == 0) {
			   		t.terrainData.baseMapResolution = 512;
				} else if (m_LOD >= 4) {
			   		t.terrainData.baseMapResolution = 2048;					
				} else {
			   		t.terrainData.baseMapResolution = 1024;
				}
			}
		}
	}
	
	public static int Calculate () {
		int result = 1;
		// The results are cached in static fields.
		width = Mathf.Max(Screen.width, Screen.height);
		ram = SystemInfo.systemMemorySize;
		cores = SystemInfo.processorCount;
		// Guess based on core resolution
        if (width < 800) {
			result = 0;
		} else if (width <= 1024) {
			result = 1;
		} else if (width <= 1280) {
			result = 2;
		} else {
			result = 3;
		}
		// Worked example: a longer side of 1280, 2048 MB of RAM and 2 cores give result 2 and
		// delta +1, so Calculate returns 3.
		int delta = 0;
		if (ram > 1024) {
			++delta;
		} else if (ram < 384) {
			--delta;
		}
		if (cores >= 4) {
			++delta;
		} else if (cores == 1) {
			--delta;
		}
		// try to ferret GPU-only gadgets, bumping if we find a Mali 400 or later
		if (((result + delta) < 1) && (SystemInfo.graphicsDeviceVendor.ToLower() == "arm")) {
			try {
				System.Text.RegularExpressions.Match match = System.Text.RegularExpressions.Regex.Match(
					SystemInfo.graphicsDeviceName, 
					@"Mali\W(\d+)",
					System.Text.RegularExpressions.RegexOptions.IgnoreCase);
				if (match.Success) {
					int gpuGen = int.Parse(match.Groups[1].Value);
					if (gpuGen >= 400) {
						result = 1;
						delta = 0;
					}
				}
			} catch (System.Exception) {}
		}
	  	// The clamp keeps Calculate within 0 to 4, so level 5 has to be set through LOD or SetLOD.
	  	result = Mathf.Clamp((result + delta), 0, 4);
		return result;
	}
	
	public static float AudioDistance () {
		switch (m_LOD) {
		case 0:
			return 50;
		case 1:
		case 2:
			return 80;
		case 3:
		case 4:
		case 5:
		default:
			return 100;
		}
	}

	public static bool FullEmitters() {
		return (m_LOD >= 4);
	}

	public static LODHeadlightDetail HeadlightDetail() {
		switch(m_LOD) {
		case 0:
			return LODHeadlightDetail.None;
		case 1:
		case 2:
		case 3:
		default:
			// A pixelLightCount under 3 gives PlayerPixel.
			return QualitySettings.pixelLightCount < 3 ? LODHeadlightDetail.PlayerPixel : LODHeadlightDetail.AIPixel;
		case 4:
		case 5:
			return LODHeadlightDetail.PlayerCookie;
		}
	}

	public static bool BrakeLights() {
		return (m_LOD > 0);
	}

	public static bool BlobShadows() {
		return (m_LOD == 0) || (!realtimeShadowSupport);
	}

	public static bool WouldNeedRestart(int newLOD) {
		int curAA = QualitySettings.antiAliasing;
		// Level 5 expects 2x antialiasing and every other level expects none, so any mismatch with
		// the current setting means a restart is needed.
		int newAA = (newLOD == 5) ? 2 : 0;
		return (newAA != curAA);
	}

	public static void SetLOD(int newLOD) {
		// PlayerPrefs is written and saved only when the level actually changes.
		if (m_LOD != newLOD) {
			m_LOD = newLOD;
			PlayerPrefs.SetInt(PrefsKey, LOD);
			PlayerPrefs.Save();
		}
	}

	public static void SetClipForTimeOfDay(float night) {
		// night runs from 0 (day) to 1, and Lerp clamps it to that range. For example, level 3 at
		// night 0.5 gives 412.5, and levels outside 0 to 5 keep 450.
		float far = 450;
		switch (m_LOD) {
		case 0:
			far = 300;
			break;
		case 1:
			far = Mathf.Lerp(350, 300, night);
			break;
		case 2:
			far = Mathf.Lerp(400, 325, night);
			break;
		case 3:
			far = Mathf.Lerp(475, 350, night);
			break;
		case 4:
		case 5:
			far = Mathf.Lerp(525, 375, night);
			break;
		}
		Camera camera = Camera.main;
		if (camera) {
			camera.farClipPlane = far;
			Terrain t = Terrain.activeTerrain;
			if (t) {
				if (m_LOD < 2) {
					t.treeDistance = 0;	// save draw calls
				} else {
					t.treeDistance = far + 25;	// save draw calls
				}
			}
		}
		RenderSettings.fog = true;
		switch (m_LOD) {
		case 0:
			RenderSettings.fogMode = FogMode.Linear;
			// Level 0 uses linear fog, for example from 150 to 300.
			RenderSettings.fogStartDistance = 0.5f * far;
			RenderSettings.fogEndDistance = far;
			break;
		case 1:
			RenderSettings.fogMode = FogMode.ExponentialSquared;
			RenderSettings.fogDensity = Mathf.Lerp(0.0045f, 0.00525f, night);
			break;
		case 2:
			RenderSettings.fogMode = FogMode.ExponentialSquared;
			RenderSettings.fogDensity = Mathf.Lerp(0.004f, 0.005f, night);
			break;
		case 3:
		default:
			RenderSettings.fogMode = FogMode.ExponentialSquared;
			RenderSettings.fogDensity = Mathf.Lerp(0.0035f, 0.00475f, night);
			break;
		case 4:
		case 5:
			RenderSettings.fogMode = FogMode.ExponentialSquared;
			RenderSettings.fogDensity = Mathf.Lerp(0.003f, 0.0045f, night);
			break;
		}
	}
}
