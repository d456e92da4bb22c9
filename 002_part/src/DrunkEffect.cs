using UnityEngine;

/// <summary>
/// Must sit on a camera's GameObject for OnRenderImage to run.
/// </summary>
public class DrunkEffect : MonoBehaviour
{
    public Material material;

    // Called by camera to apply image effect
    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        Graphics.Blit(source, destination, material);
    }
}
