/*
 * In Awake, swaps the shader of one renderer chosen by the flags: IsImage comes first, then
 * IsParticle, then IsSkinMeshRender, and otherwise a MeshRenderer.
 */
using UnityEngine;
using UnityEngine.UI;

public class FindShader : MonoBehaviour
{
    public bool IsImage = true;
    public bool IsParticle;
    public bool IsSkinMeshRender;
    public string ShaderName;

    private void Awake()
    {
        if (IsImage)
        {
            var img = gameObject.GetComponent<Image>();
            // The Image gets a new Material copied from its current one, so the swap leaves the
            // original material unchanged.
            img.material = new Material(img.material) { shader = Shader.Find(ShaderName) };
        }
        else
        {
            if (IsParticle)
            {
                var mr = GetComponent<Renderer>();
                // Renderer.material gives this renderer its own instance, so other renderers keep
                // their shader.
                mr.material.shader = Shader.Find(ShaderName);
            }
            else
            {
                if (IsSkinMeshRender)
                {
                    var mat = GetComponent<SkinnedMeshRenderer>().material;
                    mat.shader = Shader.Find(ShaderName);
                }
                else
                {
                    var mat = GetComponent<MeshRenderer>().material;
                    mat.shader = Shader.Find(ShaderName);
                }
            }
        }
    }
}
