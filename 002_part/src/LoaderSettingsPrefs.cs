using UnityEngine;

public class LoaderSettingsPrefs : OnValueChanged
{
    public bool alternativeCursor;
    [FieldAtrStart(save = true)]
    [Header("Graphics")]
    public bool enableEffects = true;
    public int physQuality = 2;
    public Vsync vsync = Vsync.unlimited;
    [Header("GamePlay")]
    public bool weaponAutoSwitch = true;
    public string sprayText = "X";
    public float fieldOfView = 70;

    [Header("Controls")]
    public Vector2 sensivity = Vector2.one;

    [Header("Network")]
    public CloudRegionCode server = CloudRegionCode.none;

    [FieldAtrStart(dontDraw = true, save = true)]
    public string password = "";

    public void ValueChanged(string key, FieldCache fc)
    {
        if(!Application.isEditor && key.EndsWith("vsync"))
        {
            QualitySettings.vSyncCount = (int)vsync;
#if UNITY_IPHONE
            Application.targetFrameRate = 60;
#else
            Application.targetFrameRate = 150;
#endif
        }
    }
}
