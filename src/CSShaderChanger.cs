/*
 * Switches scene materials between a mobile diffuse shader and the standard shader to match the
 * graphics setting. Init builds one persistent holder object and looks up both shaders. It must
 * run before SetShaders, since the shader fields stay unset until then. ChangeShaders walks every
 * renderer in loaded scenes and copies each material. It swaps the shader only when the shader is
 * in shadersToChange and the material name is not in materialsToSkip.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CSShaderChanger : MonoBehaviour {

	public static CSShaderChanger instance;

	public enum ShaderQuality {
		LOW,
		HIGH
	}

	static Shader lowQualityShader;
	static Shader highQualityShader;

	string[] materialsToSkip = { 
		"new_york_light", "Menu_BoardShortAdd_man", "Menu_BoardShortAdd", "Sample_Mod4BillBoardShortAdd_robot",
		"China_Sign3", "China_Sign2", "China_Sign1", 
		"6970BF_long_pony_hair", "grace_bang_hair", "horrorQueen_bang_hair", "husk_pony_hair", "major_pony_hair", "orchid_pony_hair", "pinkPunch_punk_hair", "poisonEve_long_pony_hair 1", "redLady_pony_hair" 
	};
	
	string[] shadersToChange = { "Standard", "Mobile/Diffuse", "Mobile/Bumped Diffuse", "Standard (Specular setup)" };

	public static void Init() {
		if(CSShaderChanger.instance != null) {
			return;
		}

		GameObject container = new GameObject();
		container.name = "ShaderChanger";
		container.transform.parent = PersistentAnchor.Get();
		CSShaderChanger.instance = container.AddComponent<CSShaderChanger>();

		lowQualityShader = Shader.Find("Mobile/Diffuse");
		highQualityShader = Shader.Find("Standard");
	}
	
	void ChangeShaders(ShaderQuality quality){
		GameObject[] allObjects = Resources.FindObjectsOfTypeAll(typeof(GameObject)) as GameObject[];
		
		List<Renderer> renderers = new List<Renderer>();
		
		foreach (GameObject go in allObjects)
		{
			// FindObjectsOfTypeAll also returns prefabs and other assets; this filter keeps only
			// objects that belong to a loaded scene.
			if(go.scene.isLoaded)
				renderers.AddRange(go.GetComponents<Renderer>());
		}
		
		foreach (Renderer r in renderers){
			Material[] mats = r.materials;
			for (int i = 0; i < mats.Length; i++)
			{
				var matTmp = new Material(mats[i]);
				// Drops the last 11 characters, the " (Instance)" suffix Unity adds to
				// per-renderer material copies, so the name can match the skip list.
				string matTmpName = matTmp.name.Remove(matTmp.name.Length - 11);

				if(ShouldNotSkipMaterial(matTmpName, materialsToSkip) && ShouldShaderBeIncluded(matTmp, shadersToChange)) {
					if(quality == ShaderQuality.LOW) {
						if(matTmp.shader != lowQualityShader)
							matTmp.shader = lowQualityShader;
					}
					else if(quality == ShaderQuality.HIGH) {
						if(matTmp.shader != highQualityShader)
							matTmp.shader = highQualityShader;
					}
				}

				// Every slot gets the fresh copy, even when its shader was left unchanged.
				mats[i] = matTmp;
			}
			r.materials = mats;
		}
		
	}

	public void SetShaders() {
		if(DWSettings.graphics == DWSettings.Quality.High)
			ChangeShaders(ShaderQuality.HIGH);
		else
			ChangeShaders(ShaderQuality.LOW);
	}

	public void SetShaders(ShaderQuality quality) {
		ChangeShaders(quality);
	}

	bool ShouldNotSkipMaterial(string target, string[] stringArray) {
		foreach(var word in stringArray) {
			if(word == target)
				return false;
		}
		return true;
	}

	bool ShouldShaderBeIncluded(Material target, string[] stringArray) {
		foreach(var word in stringArray) {
			if(target.shader.name == word)
				return true;
		}
		return false;
	}
}
