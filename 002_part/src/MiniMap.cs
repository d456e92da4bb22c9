/*
 * Renders a one-off top-down orthographic snapshot of the play zone into a texture and shows it on
 * a renderer under the zone center. Awake caches the camera's parent, registers this instance as
 * _MiniMap and disables the camera, so it renders only when CreateMapSnapShot calls Render.
 */
using UnityEngine;

[RequireComponent(typeof(DeactiveWaitForGame))]
public class MiniMap : bs
{
    public Renderer image;
    public Camera cam;
    Transform cameraTr;
    public Shader miniMapShader;


    void Awake()
    {
        cameraTr = cam.transform.parent;
        _MiniMap = this;
        cam.enabled = false;
    }

    [ContextMenu("CreateMapSnapShot")]
    public void CreateMapSnapShot()
    {
        print("CreateMapSnapShot");
        cam.cullingMask = Base.CameraMain.cullingMask;
        cam.orthographic = true;
        var bounds = _Game.bounds;
        var radius = _Zone.radius;

        var center = _Zone.pos;
        // Rig and image share the zone center at the bounds' lowest height.
        cameraTr.position = image.transform.position = new Vector3(center.x, bounds.min.y, center.z);
        cameraTr.rotation = Quaternion.identity;
        cam.transform.position = center + Vector3.up * (bounds.size.y / 2 + 1);
        // Orthographic size is half the view height; radius 100 gives 130, a 260-unit square with
        // margin.
        cam.orthographicSize = (radius) * 1.3f;
        cam.transform.rotation = Quaternion.Euler(90, 0, 0);



        Debug.DrawRay(cam.transform.position, cam.transform.forward * 10, Color.green, 199);
        var tex = TextureManager.Texture2D(2024, 2024, TextureFormat.RGB24, false, false);
        {
            var rt = RenderTexture.GetTemporary(2024, 2024, 0, RenderTextureFormat.Default);
            // ReadPixels copies from the active render texture, so it must be set before reading
            // and cleared before release.
            RenderTexture.active = cam.targetTexture = rt;
            cam.Render();
            tex.ReadPixels(new Rect(0, 0, 2024, 2024), 0, 0);
            tex.Apply(false, true);
            cam.targetTexture = null;
            RenderTexture.active = null;
            RenderTexture.ReleaseTemporary(rt);
        }
        image.material.mainTexture = tex;
        image.material.shader = miniMapShader;
        // Scale equals the captured width, 2 × 130 = 260, so the image covers the area it shows.
        image.transform.localScale = Vector2.one * (cam.orthographicSize) * 2;

        // After the snapshot the camera only sees the ui layer.
        cam.cullingMask = 1 << Layer.ui;
    }

}
