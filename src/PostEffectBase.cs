/*
 * Gives derived post effects a single material, created on first use. It is taken from a custom
 * Image material when one is present, otherwise built from the shader.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
//后效基类
public class PostEffectBase : MonoBehaviour {

	public Shader shader;

	private Material _material;
	public Material _Material{
		get{
			if (_material == null) {
				_material = GenerateMaterial(shader); 
			}
			return _material;
		}
	} 

	protected Material GenerateMaterial(Shader shader){
        // An Image whose material differs from its default takes precedence over the shader field.
        if(GetComponent<Image>()!=null && GetComponent<Image>().material!=GetComponent<Image>().defaultMaterial){
            return GetComponent<Image>().material;
        }
		if (shader == null) {
			return null;
		}
		if (!shader.isSupported) {
			return null;
		}
		var material = new Material(shader);
		material.hideFlags = HideFlags.DontSave;
		if (material) {
			return material;
		}
		
		return null;
	}
}
