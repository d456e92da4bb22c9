/*
 * Runs before other scripts (order -10000) so global settings are final early. Outside the editor,
 * in the scene named "1", Awake overrides debug options with release values.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

[DefaultExecutionOrder(-10000)]
public class Settings : BaseSettings
{
    [Header("other")]
    public GameType gameType;
    public bool localServer;
    public int bundleVersion;
    public bool preaAlocateHeap, enableMethodLog, shakeEffect;
    public float syncRotLerp = 10;
    public float syncPosLerp = 10;
    public float syncPosMove = 1;

    public RoomSettings testRoomSettings2 = new RoomSettings();

    public AccessLevel accessLevel = AccessLevel.Dev;

    public override void Awake()
    {
        base.Awake();
        MonoBehaviour.print("Settings awake");
        // Only player builds in scene "1" are affected, so editor runs keep their inspector
        // values.
        if(!Application.isEditor)
        if(SceneManager.GetActiveScene().name == "1")
        {
            debug = offline = disableCache = localServer = webDebug = false;
            logTypes = 0;
            preaAlocateHeap = true;
            accessLevel = AccessLevel.Public;
        }
    }
}
