/*
 * Blurs the camera image as a post effect. The source is copied into a texture reduced by
 * downSample (a 1920-wide source with downSample 2 gives 480), blurred with alternating vertical
 * and horizontal passes of the inherited material, then stretched back into the destination.
 */
using UnityEngine;

public class GaussianBlur : PostEffectBase {

	public float BlurRadius = 1f;
    public int downSample = 2;
    public int iteration = 1;

	void OnRenderImage(RenderTexture source, RenderTexture destination){
		if (_Material)
		{
            RenderTexture temporary = RenderTexture.GetTemporary(source.width>>downSample, source.height>>downSample, 0, source.format);
            RenderTexture temporary2 = RenderTexture.GetTemporary(source.width >> downSample, source.height >> downSample, 0, source.format);
            Graphics.Blit(source, temporary);
            //迭代次数进行水平和垂直两次模糊图片叠加
                for (int i = 0; i < iteration; i++)
                {
                    _Material.SetVector("_offsets", new Vector4(0, BlurRadius, 0, 0));
                    Graphics.Blit(temporary, temporary2, _Material);
                    _Material.SetVector("_offsets", new Vector4(BlurRadius, 0, 0, 0));
                    Graphics.Blit(temporary2, temporary, _Material);
                }
            // The temporaries are released only after the final copy has read from them.
            Graphics.Blit(temporary, destination);
            RenderTexture.ReleaseTemporary(temporary);
            RenderTexture.ReleaseTemporary(temporary2);
		}
	}
}
