/*
 * Drives one networked first-person player in a Unity and Photon game: movement, animation,
 * health, weapons, scoring, spawning and input. The owning client reads input in Update and
 * mirrors key states to every copy through RPCs. Each frame then runs UpdateMove →
 * UpdateCollisions → Update2, turning input into velocity and moving the CharacterController.
 * State that must match on all clients (life, team, class, crouch, run, gun, death) changes only
 * inside [PunRPC] methods, which every client runs. Pose and look direction stream through
 * OnPhotonSerializeView and are eased in on remote copies by UpdateRemote. Many checks test IsMine
 * so that side effects such as kill counts, drops and fall damage are sent once, by the owning
 * client.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using EnumsNET;
using CodeStage.AntiCheat.ObscuredTypes;

public class Player : bsNetwork, ISetLife, IOnTriggerEnter, IOnTriggerExit, IOnAnimatorIK, IOnControllerColliderHit, IPointable, IEvent { 

    /// <summary>
    /// Keyed by gun id; the guns property exposes its values, and SelectGun, RPCSelectGun and the
    /// kill feed look guns up by id here.
    /// </summary>
    public GunDict gunsDict = new GunDict();
    public AudioSource weaponAudioSource, weaponAnimationEventsAudio, playerAudioSource;
    public PlayerClass playerClassPrefab;
    public PlayerSkin skin;
    public PlayerSkin skinPrefab;
    public TeamEnum team = TeamEnum.Spectator;
    /// <summary>
    /// -1 means no class has been received yet; SetPlayerClass fills it, and RPCReset passes it on
    /// to reset.
    /// </summary>
    internal int playerClassID = -1;
    public C4 c4;
    public Money money;
    int skinId;
    public BattleRoyale.Vehicle vehicle;
    public GunBase curGun;
    /// <summary>
    /// Camera (head) position, copied from Cam.pos at the end of UpdateAlways and used as the aim
    /// point for aim assist and blood decals.
    /// </summary>
    internal Vector3 hpos;
    public AudioSource[] audioSources;
    internal GameStats totalScore = new GameStats();
    internal GameStats gameScore = new GameStats();
    internal Vector3 vel;
    internal CharacterController controller;
    Vector3 dir;
    float turnTrigger;
    public Transform CamRnd;
    public bs Cam;
    internal TransformCache transformCache;
    float smoothSpeed;
    public Action onLoadPlayerSkin;
    /// <summary>
    /// Time of the last move block; UpdateMove ignores local movement input until 0.1 s after this.
    /// </summary>
    public float dontMoveTime = -111;
    public const float crouchSpeedFactor = 0.3f;
    public CacheArray<Renderer> rendersCache = new CacheArray<Renderer>();
    bool isRUOld = false;
    private Cache<float> totalWeightCache = new Cache<float>();
    RaycastHit groundHit;
    /// <summary>
    /// Displacement for this frame, rebuilt in UpdateMove and passed to controller.Move via
    /// UpdateCollisions.
    /// </summary>
    public Vector3 mVel;
    /// <summary>
    /// Raised when the owned weapons change; the weight and renderer caches subscribe to it so they
    /// rebuild.
    /// </summary>
    public Action countChanged;
    internal int seed;
    internal bool ControllerIsGrounded;
    internal Vector3 move;
    /// <summary>
    /// Extra velocity added straight into mVel and decayed by 0.9 per 0.02 s in Update2.
    /// </summary>
    Vector3 vel3;
    internal bool crouch;
    internal bool Streffing;
    internal bool running;
    /// <summary>
    /// Time of the last grounded set; isGrounded reads it with a 0.5 s grace window.
    /// </summary>
    float m_grounded;
    /// <summary>
    /// Controller velocity smoothed in UpdateCollisions; animation speed and zombie facing read it.
    /// </summary>
    internal Vector3 ControllerVelSmooth;
    float angleSigned;
    /// <summary>
    /// Accumulated gravity/jump velocity; it is cleared whenever the controller is grounded, flying
    /// or climbing.
    /// </summary>
    internal Vector3 gVel;
    internal ObscuredFloat spawnTime;
    public ObscuredFloat life;
    public bool dontDamageOnFall;
    internal Player killedBy;
    internal float lastTimeKill;
    int multikill;
    public bool handDamaged;
    public bool legDamaged;
    public short fps;
    /// <summary>
    /// Look angles: x is yaw (platform turns are added to it) and y is pitch, clamped to ±85 in
    /// UpdateInput; Cam.eulerAngles is built from it.
    /// </summary>
    public Vector2 mouse;
    protected bool climb;
    public bl_MiniMapItem marker;
    public bl_MiniMapItem playerMarker;
    public Input2 Input2;
    internal bool waitingForTake;
    /// <summary>
    /// Time of the last hit over 5 damage; hit stays true for 0.2 s after it, and zombie respawn
    /// waits 2 s after it.
    /// </summary>
    internal float HitTime = -100;
    /// <summary>
    /// Holds a future time; legHit is true until it passes, which cuts movement to a quarter in
    /// UpdateMove.
    /// </summary>
    internal float legHitTime = -100;
    /// <summary>
    /// Starts true, so a player counts as dead until reset brings it alive.
    /// </summary>
    bool m_dead = true;

    public string name { get { return base.name; } set { base.name = value; } }
    public List<GunBase> guns { get { return gunsDict.Values; } }

    public override AudioSource audio { get { return playerAudioSource; } }
    public PhotonPlayer pv { get { return owner; } }
    /// <summary>
    /// The setter calls Physics.SyncTransforms so raycasts and controller moves in the same frame
    /// see the teleported position.
    /// </summary>
    public Vector3 pos { get { return controller.transform.position; } set { controller.transform.position = value; Physics.SyncTransforms(); } }
    public Quaternion rot { get { return Cam.rot; } set { Cam.rot = value; } }
    public new Transform transform { get { return base.transform; } }
    public Vector3 forward { get { return skin.forward; } set { skin.forward = value; } }
    /// <summary>
    /// Starts disabled, and dead reads disabled as dead, so nothing updates until reset(true, …)
    /// enables it. A bot created before the menu has loaded schedules its own spawn at its team's
    /// start position.
    /// </summary>
    public override void Awake() {
        base.Awake();
        enabled = false;
        if (!bot)
            pv.pl = this;
        if (bot && !bs._Loader.menuLoaded)
            bs._Loader.StartCoroutine2(AddMethod(()  => RPCReset(true, GetSpawnStartPos(team).pos, -1)));
        bs._Game.playersAll.Add(this);
        bs._Game.playerCountChanged?.Invoke();
        controller = GetComponentInChildren<CharacterController>();
        audioSources = GetComponentsInChildren<AudioSource>();
        foreach (var i in audioSources)
            GameRes.SetupAudioCurve(i);

        money = guns.OfType<Money>().FirstOrDefault();
        transformCache = GetComponent<TransformCache>();
        owner.UpdateValues(false);
    }
    private void Start() {
        // Humans are named after their network player; every bot gets the same name.
        name = !bot ? "Player " + pv.playerName : "bot";
        playerMarker.icon.SetText(pv.playerName);
        InvokeRepeating(UpdateFixed, 0.02f);
    }
    public Animator animator { get { return skin.animator; } }
    /// <summary>
    /// The hands animator is included only when this player is the observed one and alive, so
    /// SetFloat also drives the first-person hands.
    /// </summary>
    public Many<Animator> animators { get { return !observing || dead ? new Many<Animator>(skin.animator) : new Many<Animator>(skin.animator, curGun.Hands.animator); } }
    /// <summary>
    /// Built from the skin's renderers plus those of every active gun skin on a living player, and
    /// rebuilt when skin or curGun changes or countChanged fires.
    /// </summary>
    public List<Renderer> renderers { get { if (!rendersCache.inited) rendersCache.Setup(() => skin.renderers.Concat(guns.Where(a => !a.pl.dead && a.active && a.gunSkin != null).SelectMany(a => a.gunSkin.renderers)), () => (Many<object>)Many(skin, curGun), ref countChanged); return rendersCache.GetCached(); } }
    public bool modelVisible { get { return transformCache.visible; } set { transformCache.visible = value; } }
    /// <summary>
    /// Runs after all Updates, so guns and the platform carry are applied to the final position of
    /// the frame.
    /// </summary>
    private void LateUpdate() {
        foreach (var i in guns)
            i.LateUpdate2();

        if (dead)
            return;
        // node rides as a child of the platform, so its drift since the last frame is the
        // platform's motion. That drift is applied to the controller, the yaw change is added to
        // mouse.x, and node is snapped back to the player for the next frame.
        if (onPlatform) {
            platformMove = node.position - platformPos;
            var platformRotDif = (node.rotation * Quaternion.Inverse(platformRot)).eulerAngles.y;
            mouse.x += platformRotDif;
            if (platformMove != Vector3.zero)
                controller.Move(platformMove);
            node.position = platformPos = pos;
            node.rotation = platformRot = rot;
        } else
            platformMove = Vector3.zero;

        UpdateAnimation();
    }

    public void OnAnimatorIK(int layer) {
        if (dead)
            return;
        // Points the head and body 1000 units along the camera view, rotated by the gun's and
        // skin's third-person offsets, with full body, head and eye weights.
        if (curGun.enableLookAtAnimation) {
            animator.SetLookAtPosition(Cam.pos + (Quaternion.Euler(Cam.eulerAngles + curGun.tpsRotationOffset + skin.tpsRotationOffset) * Vector3.forward * 1000));
            animator.SetLookAtWeight(1, 1, 1, 1, 0);
        }
    }

    /// <summary>
    /// Speed is divided by the weight curve value, so a heavily loaded player animates as if moving
    /// faster relative to its slowed pace, and the class curve maps that to a directional blend
    /// factor.
    /// </summary>
    void UpdateAnimation() {
        Debug.DrawRay(mpos, Cam.forward);
        var smoothVelRelative = skin.transform.InverseTransformDirection(ControllerVelSmooth.ZeroY());
        var velMagnitude = ControllerVelSmooth.ZeroY().magnitude / totalWeightEvaluted;
        float directSpeedFactor = playerClassPrefab.GetCurveValue(velMagnitude, !crouch ? skinPrefab.animWalkFactorCurve : skinPrefab.animCrouchFactorCurve, crouch);
        // The observer camera animators get a speed eased at 5 units/s and normalized by walk
        // speed, so 1 means walking pace.
        if (observing && !dead)
            foreach (var i in bs._ObsCamera.animators) {
                if (i.isActiveAndEnabled) {
                    smoothSpeed = Mathf.MoveTowards(smoothSpeed, velMagnitude, Time.deltaTime * 5);
                    i.SetFloat(AnimParams.speed.GetName(), smoothSpeed / playerClassPrefab.walkSpeed);
                    i.SetBool(AnimParams.running.GetName(), running);
                }
            }
        LogScreen(Math.Round(velMagnitude / playerClassPrefab.walkSpeed, 2));
        // Direction relative to the body, eased at 15× per second, feeds the Horizontal/Vertical
        // blend tree.
        dir = Vector3.Lerp(dir, smoothVelRelative.normalized * directSpeedFactor, Time.deltaTime * 15);
        SetFloat(AnimParams.Horizontal, dir.x);
        SetFloat(AnimParams.Vertical, dir.z);
        angleSigned = AngleSigned(skin.forward, Cam.forward, Vector3.up);
        // While moving, within 0.5 s of a turn trigger, or for a one-direction zombie that is
        // shooting, the body slerps toward the camera heading. A moving, non-shooting
        // one-direction zombie instead faces its velocity.
        if (velMagnitude > 0.1f || Time.time - turnTrigger < 0.5f || skin.oneDirectionZombie && curGun.isShooting)
            skin.transform.forward = Vector3.Slerp(skin.forward, ((skin.oneDirectionZombie && !curGun.isShooting && velMagnitude > 0.1f) ? ControllerVelSmooth : Cam.forward).ZeroY(), Time.deltaTime * 5);
        else if (Mathf.Abs(angleSigned) > 60) {
            turnTrigger = Time.time;
            SetTrigger(angleSigned < 0 ? AnimParams.rotLeft : AnimParams.rotRight);
        }
        SetBool(AnimParams.grounded, isGrounded);
        // Refreshes the grounded timestamp each frame the controller touches ground, which keeps
        // isGrounded true.
        if (ControllerIsGrounded)
            isGrounded = true;
    }
    /// <summary>
    /// Parameters missing from the current skin's animator are skipped, so skins without a given
    /// parameter ignore it.
    /// </summary>
    public void SetTrigger(AnimParams p) {
        var param = skin.AnimatorParameters.FirstOrDefault(a => a.name, p.GetName());
        if (param != null)
            animator.SetTrigger(param.nameHash);
    }
    public void SetBool(AnimParams p, bool b) {
        var param = skin.AnimatorParameters.FirstOrDefault(a => a.name, p.GetName());
        if (param != null)
            animator.SetBool(param.nameHash, b);
    }
    float GetFloat(string name) {
        foreach (var i in skin.AnimatorParameters)
            if (i.name == name)
                return animator.GetFloat(i.nameHash);
        return 0;
    }
    /// <summary>
    /// The hash comes from the skin's parameter list even for the hands animator, so a parameter is
    /// set on every animator only if the skin also declares it.
    /// </summary>
    public void SetFloat(AnimParams p, float f) {
        foreach (var animator in animators) {
            var param = skin.AnimatorParameters.FirstOrDefault(a => a.name, p.GetName());
            if (param != null)
                animator.SetFloat(param.nameHash, f);
        }
    }
    /// <summary>
    /// Wraps skinId with modulo, so an index past the end (for example 5 with 3 skins gives 2)
    /// still picks a skin of the current class. Each call instantiates a new skin under the
    /// controller.
    /// </summary>
    public void LoadPlayerSkin() {
        var list = getPlayerSkins();
        skinPrefab = list[skinId % list.Count];
        skin = InstanciateAndParent(skinPrefab, controller.transform, true);
        onLoadPlayerSkin?.Invoke();
        transformCache.Add(skin.transformCache);
    }
    /// <summary>
    /// Zombie spawning applies only in a started survival game with zombies enabled in room
    /// settings.
    /// </summary>
    public bool spawnAsZombie => GameTypes.SurvivalType && bs._Game.started && bs.roomSettings.enableZombies;

    void UpdateFixed() {
    }

    /// <summary>
    /// Each call multiplies vel twice by Pw(q3Decline, 2), so over one 0.02 s frame it decays by
    /// q3Decline overall, whatever the frame rate.
    /// </summary>
    void Update2() {
        if (dead)
            return;
        vel *= Pw((float)playerClassPrefab.q3Decline, 2);
        // a is the frame length in 0.02 s ticks and scales added speed and the stop threshold;
        // 0.04 s gives a = 2.
        var a = Time.deltaTime / 0.02f;
        // Crouching or strafing gives 0.3, airborne 0.7, grounded walking 1 and grounded running
        // 1.5.
        float speedFactor = !crouchOrStreff ? (isGrounded ? (!running ? 1 : 1.5f) : 0.7f) : crouchSpeedFactor;
        if (move.magnitude > 0) {
            var velAdd = (Cam.rot * move) * speedFactor;
            // Input is turned to world space by the camera. Non-flying classes keep only the
            // downward part of its vertical component; flying classes get a vertical value of 1.
            vel += velAdd.SetY(!playerClassPrefab.flying ? Mathf.Min(velAdd.y, 0) : 1) * (float)playerClassPrefab.q3Speed * a;
        }

        // Snaps to rest once speed per speed factor drops below q3minVel per tick, so the decay
        // does not leave a slow drift.
        if (vel.magnitude / speedFactor < (float)playerClassPrefab.q3minVel * a)
            vel = Vector3.zero;

        vel *= Pw((float)playerClassPrefab.q3Decline, 2);
        vel3 *= Pw(0.9f);
        move *= Pw(0.78f);
    }

    /// <summary>
    /// Frame-rate-independent decay: Pow(v, dt/(0.02·times)). With v = 0.9, times = 1 and dt = 0.04
    /// this gives 0.81, the same as two 0.02 s frames; times = 2 splits the decay across two calls.
    /// </summary>
    public float Pw(float v, float times = 1) {
        return Mathf.Pow(v, Time.deltaTime / (0.02f*times));
    }
    void UpdateMove() {
        // IsRU is read back from the animator, and each flip of it plays a footstep.
        var isRU = (GetFloat("IsRU") > 0.5f);
        if (isRU != isRUOld)
            WalkSound();
        isRUOld = isRU;
        if (!bot && Time.time - dontMoveTime>0.1f)
        move = GetMove();

        Cam.eulerAngles = mouse.MouseToEuler();
        // Recoil in CamRnd returns toward identity twice: a proportional slerp, then a fixed-rate
        // rotate so the last degrees also finish. Both scale with the gun's recoverLerp and the
        // room recoil factor.
        CamRnd.localRotation = Quaternion.Slerp(CamRnd.localRotation, Quaternion.identity, deltaTime * (float)curGun.recoverLerp * 0.5f * bs.roomSettings.recoilFactor);
        CamRnd.localRotation = Quaternion.RotateTowards(CamRnd.localRotation, Quaternion.identity, deltaTime * 3 * (float)curGun.recoverLerp * 0.5f * bs.roomSettings.recoilFactor);
        if (ControllerIsGrounded || playerClassPrefab.flying)
            gVel = Vector3.zero;
        // Gravity is integrated into gVel every frame and scaled by the class gravity factor; the
        // reset just before it stops it building up while grounded.
        Vector3 gBaseVelocity = Physics.gravity * (float)playerClassPrefab.gravity * Time.deltaTime;
        gVel += gBaseVelocity;
        mVel = Vector3.zero;
        float legen = !legHit ? 1 : 0.25f;
        if (climb)
            mVel = UpdateClimb(mVel);
        else {
            // Walk velocity is scaled by the weight curve, the current gun's run speed and the
            // leg-hit factor, then added to gravity and vel3 before being converted to this
            // frame's displacement.
            mVel += ((vel) * (totalWeightEvaluted * (float)curGun.runSpeed * legen) + gVel + vel3) * Time.deltaTime;
        }
        // The ground hit found here is used by UpdateShadow right after it; the call order
        // matters.
        Physics.Raycast(mpos, Vector3.down, out groundHit, 5, Layer.levelMask);


        UpdateShadow();
        UpdateCollisions(mVel);
        // Velocity decay and new input run after the move, so they affect the next frame.
        Update2();
    }

    float totalWeightEvaluted => (float)playerClassPrefab.weightCurve.Evaluate(totalWeight);

    void UpdateShadow() {
        // Runs only when map visibility data exists and the ground ray hit a surface with lightmap
        // UVs; a renderer without a lightmap index uses its material's _LightMap texture instead.
        if (bs._BspGenerateMapVis != null && groundHit.transform != null && groundHit.lightmapCoord != Vector2.zero) {
            var renderer = groundHit.transform.GetComponent<Renderer>();
            if (renderer) {
                Texture2D tex = null;
                if (renderer.lightmapIndex == -1)
                    tex = renderer.sharedMaterial.HasProperty("_LightMap") ? renderer.sharedMaterial.GetTexture("_LightMap") as Texture2D : null;
                else
                    tex = LightmapSettings.lightmaps[renderer.lightmapIndex].lightmapColor;
                if (tex != null) {
                    var col = tex.GetPixelBilinear(groundHit.lightmapCoord.x, groundHit.lightmapCoord.y);
                    LogScreen(groundHit.transform.name + " " + tex.name + " " + groundHit.lightmapCoord + " " + col);
                    // Only fully opaque samples tint the player (or the hands in first-person
                    // view), so the model takes on the floor lighting.
                    if (col.a == 1)
                        foreach (var i in observing && bs._ObsCamera.fpsCam ? bs._ObsCamera.visibleHands.renderers : renderers)
                            i.material.color = col;
                }
            }
        }
    }


    void WalkSound() {
        if (!crouchOrStreff)
            this.PlayOneShot(playerClassPrefab.walkSound);
    }
    /// <summary>
    /// In the editor the crossfade is skipped if no layer has the state; in builds it always runs.
    /// Passing NegativeInfinity as the normalized time keeps Unity's default start point unless
    /// playFromBegining is set.
    /// </summary>
    public void Fade(Anims stateName, float normalizedTransitionDuration = 0, bool playFromBegining=false, int layer=-1) {
        var stateHash = Animator.StringToHash(stateName.GetName());
        if (!Application.isEditor || HasState(stateHash, animator))
            animator.CrossFade(stateName.GetName(), normalizedTransitionDuration, layer, playFromBegining? 0: float.NegativeInfinity);
    }
    bool HasState(int stringToHash, Animator Animator) {
        for (int i = 0; i < Animator.layerCount; i++)
            if (Animator.HasState(i, stringToHash))
                return true;
        return false;
    }
    [PunRPC]
    void Jump() {
        // Adds upward speed to gVel and boosts horizontal vel by half. isGrounded is cleared now
        // and again in a scheduled call, so the grounded refresh in UpdateAnimation cannot cancel
        // the jump.
        gVel += Vector3.up * playerClassPrefab.jump;
        SetTrigger(AnimParams.jump);
        isGrounded = false;
        StartCoroutine2(AddMethod(()=> { isGrounded = false; }));
        vel *= 1.5f;
    }
    
    internal float totalWeight {
        get {
            // Sum of weight × count over owned guns, times the class weight multiplier; the result
            // is cached until countChanged fires.
            if (!totalWeightCache.inited)
                totalWeightCache.Setup(() => guns.Where(a => a.have).Sum((a, b) => b + a.weight * (int)a.info.count) * (float)playerClassPrefab.weightMultiplyer, ref countChanged);
            return totalWeightCache.GetCached();
        }
    }

    public new bool enabled { get { return base.enabled; } set { base.enabled = value; } }

    public bool alive { get { return !dead; } set { dead = !value; } }
    internal int inGameMoney { get { return money.info.count; } set { money.info.count = value; } }

    /// <summary>
    /// Picks a random skin of the current class that allows the team (any skin when there are no
    /// teams), sends its index, or 0 if none is found, then kills the player and respawns them when
    /// the team is not Spectator and respawning is allowed.
    /// </summary>
    public void RPCSetClass(int classId, TeamEnum team) {
        var skins = getPlayerSkins();
        var skinPrefab = skins.Where(a => GameTypes.NoTeams || a.teams.Contains(team)).Random();
        if (!skinPrefab)
            Debug.LogError("Skin Not found " + team);
        CallRPC(SetPlayerClass, classId, Mathf.Max(0, skins.IndexOf(skinPrefab)));
        RPCDie();
        if (team!= TeamEnum.Spectator && canRespawn)
            RPCReset(true, GetSpawnStartPos(team).pos);
    }
    /// <summary>
    /// Filters by the current playerClassPrefab, so the list depends on which class is loaded when
    /// it is called.
    /// </summary>
    List<PlayerSkin> getPlayerSkins() {
        return bs._Game.playerSkins.Values.Where(a => a.playerClassId == playerClassPrefab.id && !a.disabled).ToListNonAlloc();

    }
    /// <summary>
    /// In survival without zombies, respawn is allowed only before the match starts; every other
    /// mode allows it.
    /// </summary>
    public bool canRespawn => GameTypes.SurvivalType && !bs.roomSettings.enableZombies ? bs._Game.preMatch : true;

    /// <summary>
    /// Replays this player's state to a newly joined client: class and skin, seed, team,
    /// alive/pos/class, vehicle, held gun and map marker.
    /// </summary>
    public override void OnPlConnected(PhotonPlayer photonPlayer) {
        CallRPC(SetPlayerClass, playerClassID, skinId);
        InitNetwork();
        if (vehicle)
            CallRPC(SetVehicle, vehicle.photonView.viewID);
        if (!dead)
            CallRPC(SelectGun, curGun.id);
        if (marker)
            CallRPC(SetMarker, marker.Target.position, marker.Target.rotation);
    }
    public void InitNetwork() {
        CallRPC(SetSeed, seed);
        CallRPC(SetTeam, team);
        CallRPC(reset, alive, pos, playerClassPrefab.id);
    }
    public void RPCSetVehicle(int viewID) {
        CallRPC(SetVehicle, viewID);
    }
    [PunRPC]
    public void SetVehicle(int viewID) {
        var oldVehicle = vehicle;
        vehicle = viewID.ToObject<BattleRoyale.Vehicle>();
        if (oldVehicle)
            oldVehicle.OnExit(this);
        if (vehicle)
            vehicle.OnEnter(this);
        if (observing)
            bs._ObsCamera.camType = viewID == -1 ? CamType.FPS : CamType.Vehicle;
    }
    [PunRPC]
    public void SetPlayerClass(int playerClass, int skin) {
        print("SetPlayerClass ", playerClass, " skin ", skin);
        playerClassID = playerClass;
        skinId = skin;
    }
    [PunRPC]
    public void SetTeam(TeamEnum Team) {
        print("SetTeam", Team);
        team = Team;
        bs._Game.playerCountChanged?.Invoke();
    }
    [PunRPC]
    public void SetSeed(int i) {
        seed = i;
    }
    /// <summary>
    /// True for 0.2 s after a hit of more than 5 damage.
    /// </summary>
    public bool hit => Time.time - HitTime < 0.2f;
    public bool legHit => Time.time - legHitTime < 0;
    float deltaTime => Time.deltaTime;
    internal bool crouchOrStreff => crouch || Streffing;
    /// <summary>
    /// Reading is true within 0.5 s of the last true set. Setting false puts the timestamp at 0,
    /// which ends the grace window.
    /// </summary>
    protected bool isGrounded {
        get {
            return Time.time - m_grounded < 0.5f;
        }
        set {
            m_grounded = (value ? Time.time : 0);
            ControllerIsGrounded = value;
        }
    }

    /// <summary>
    /// Signed angle from v1 to v2 around n in degrees, with atan2 of the triple product and the dot
    /// product. Forward to right around up gives +90, forward to left gives -90.
    /// </summary>
    public static float AngleSigned(Vector3 v1, Vector3 v2, Vector3 n) => Mathf.Atan2(Vector3.Dot(n, Vector3.Cross(v1, v2)), Vector3.Dot(v1, v2)) * Mathf.Rad2Deg;

    public Vector3 mpos { get { return pos + Vector3.up * 0.5f; } }
    internal bool visibleOrBot => visible || bot;
    public bool bot => Input2.bot;
    internal bool visible => enabled;

    /// <summary>
    /// Targets closer than minDist count as visible. Farther ones must be within 70° of the camera
    /// view with no level geometry on the ray, shortened by magoff, or magoff must exceed the
    /// distance.
    /// </summary>
    public bool CheckVisible(Vector3 pos, float minDist = 30, float magoff = 0) {
        var rot = Cam.pos;
        Vector3 v = (pos + Vector3.up * 0.2f - rot);
        if (v.magnitude < minDist) {
            return true;
        } else {
            if (Vector3.Angle(Cam.forward, v) < 70)
            {
                Debug.DrawRay(rot, v, Color.yellow);
                if (magoff > v.magnitude || !Physics.Raycast(rot, v, v.magnitude - magoff, Layer.levelMask))
                {
                    return true;
                }
            }
            return false;
        }
    }

    public bool observing { get { return bs._ObsPlayer == this; } }

    public ObscuredInt lifeDef { get { return playerClassPrefab.playerLife; } }

    public void RPCReset(bool alive, Vector3 pos = default(Vector3)) {
        RPCReset(alive, pos, playerClassID);
    }

    /// <summary>
    /// When the requested class differs from the loaded one, a dead reset goes out first. The alive
    /// reset that follows is then a dead-to-alive change and reloads a skin of the new class.
    /// </summary>
    public void RPCReset(bool alive, Vector3 pos, int playerClassID) {
        if (alive && FallCheck(pos))
            print(pos, " is fall");
        if (playerClassID != -1 && alive && playerClassID != playerClassPrefab.id)
        {
            Debug.Log("Skin change detected id:" + playerClassID + " old id:" + playerClassPrefab.id);
            CallRPC(reset, false, Vector3.zero, -1);
        }
        CallRPC(reset, alive, pos, playerClassID);
    }
    [PunRPC]
    public virtual void reset(bool alive, Vector3 pos, int classId = -1) {
        if (alive)
            enabled = true;
        if (classId != -1)
            playerClassPrefab = bs._Game.playerClasses[classId];
        foreach (var i in guns)
            i.Init();
        if (vehicle)
            SetVehicle(-1);
        if (this.alive != alive) {
            this.alive = alive;
            Destroy(marker);
            controller.enabled = alive;
            if (alive)
                LoadPlayerSkin();
            skin.SetRagdoll(!alive);
            if (alive) {
                ResetWeapons();
                // With random buy enabled, the owner's money is set to next-round money and
                // weapons are bought automatically before round money is added.
                if (bs.roomSettings.randomBuyWeapons && IsMine) {
                    money.count = bs.roomSettings.nextRoundMoney;
                    bs._Game.weaponShop.AutoBuyRandomWeapons();
                }
                if (alive && bs._Game.started)
                    GiveMoney();
            }
        }
        // Respawn: clears the platform node and damage flags, records spawn time for spawn
        // protection, refills life and moves to the spawn. dontDamageOnFall spares the first
        // landing, and the first selectable gun is equipped.
        if (alive) {
            if (m_node)
                Destroy(m_node.gameObject);
            onPlatform = false;
            handDamaged = legDamaged = false;
            killedBy = null;
            spawnTime = Time.time;
            life = (int)lifeDef;
            this.pos = pos;
            c4.Reset();
            dontDamageOnFall = true;
            SelectGun(gunsDict.FirstOrDefault(a => a.Value.canSelect).Key);
            if (IsMine)
                bs._ObsCamera.ObserverPlayer(this);
        }
    }
    public void ResetWeapons() {
        foreach (var i in guns) {
            i.Reset();
            i.OnSelectGun(false);
        }
    }

    public void GiveMoney() {
        // A negative balance marks money that was never set and gets the start amount; otherwise
        // next-round money is added.
        if (inGameMoney < 0)
            inGameMoney = bs.roomSettings.startMoney;
        else
            inGameMoney += bs.roomSettings.nextRoundMoney;
    }
    public void CreateBloodDecal() {
        if (killedBy != null && visible && bs.fxEnabled) {
            if (!Android || CheckNoWalls(pos + Vector3.up * 0.1f)) {
                // Casts from the head along the killer's view, tilted down and jittered by up to
                // 0.4, and places the decal 0.001 off the hit surface.
                var ray = new Ray(hpos, killedBy.Cam.transform.forward + Vector3.down + UnityEngine.Random.insideUnitSphere * 0.4f);
                if (Physics.Raycast(ray, out var hit, 100, Layer.levelMask)) {
                    bs._Game.EmitParticles(hit.point + hit.normal * 0.001f, hit.normal, bs._Game.res.BloodDecal.transform, true);
                }
            }
        }
    }
    public bool isEnemy => IsEnemy(bs._ObsPlayer);
    /// <summary>
    /// Null or self is never an enemy; a zombie on either side always is, as is anyone in no-team
    /// modes; otherwise it compares teams.
    /// </summary>
    public bool IsEnemy(Player other) {
        if (other == null)
            return false;
        if (other == this)
            return false;
        if (other.zombie || zombie)
            return true;
        if (GameTypes.NoTeams)
            return true;
        if (team == other.team)
            return false;
        return true;
    }

    /// <summary>
    /// Protects in a non-damage vehicle, is off in debug builds, and otherwise lasts for the first
    /// 3 s after either player spawned.
    /// </summary>
    public bool SpawnProtection(Player enemy) {
        if (vehicle && vehicle.cantDamage)
            return true;
        if (Base.isDebug)
            return false;
        if (Time.time - enemy.spawnTime < 3 || Time.time - spawnTime < 3)
            return true;
        return false;
    }

    public void RPCAddLife(int add, int pv = -1, int weapon = -1, HumanBodyBones colliderId = HumanBodyBones.Hips, Vector3 pos = default(Vector3)) {
        if (dead)
            return;
        // Adds the change and clamps it to the class maximum, then broadcasts the new value with
        // the attacker's view id, weapon and bone.
        CallRPC(SetLife, Mathf.Min((int)(float)life + add, (int)lifeDef), pv, weapon, colliderId);
    }
    public bool deadOrZombie => dead || zombie;
    public bool spectator => team == TeamEnum.Spectator;
    public bool dead {
        // Also dead while the component is disabled or the object is inactive, which covers the
        // state before the first reset.
        get { return m_dead || !enabled || !gameObject.activeInHierarchy; }
        set { m_dead = value; }
    }

    public bool zombie => playerClassPrefab.zombie;

    [PunRPC]
    public void SetLife(int life, int viewID, int weapon, HumanBodyBones colliderId) {
        var killer = viewID.ToObject<Player>();
        if (killer != null)
               bs._Game.firstBlood = true;
        var damage = this.life - life;
        if (damage > 0)
            killedBy = killer ?? killedBy;
        if (killedBy != null && killedBy.observing)
            bs._Hud.DamageDeal((int)damage);
        if (observing) {
            if (damage > 5)
                bs._ObsCamera.PlayDamageAnim();
            if (killer != null) {
                // Turns the HUD damage marker by the angle between the attacker's direction and
                // the main camera's yaw.
                var eulerAnglesY = LookRotation(killer.pos - pos).eulerAngles.y;
                eulerAnglesY = Mathf.DeltaAngle( eulerAnglesY, Base.CameraMainTransform.eulerAngles.y);
                bs._Hud.damage.eulerAngles = new Vector3(0, 0, eulerAnglesY);
                bs._Hud.damageAnim.Rewind();
                bs._Hud.damageAnim.Play();
            }
        }
        if (damage > 5)
            HitTime = Time.time;
        this.life = life;

        // On Android, decals appear only for a blow that leaves life below zero.
        if (!Android || this.life < 0)
            CreateBloodDecal();

        this.PlayOneShot(playerClassPrefab.hitSound);
        SetDamaged(colliderId);
        if (life <= 0)
            Die(weapon, colliderId);
    }
    public void SetDamaged(HumanBodyBones i) {
        // Arm hits knock the aim one unit in a random direction; leg hits slow movement for 0.4 ×
        // the skin's hitSlowDown seconds through legHit.
        if (new[] { HumanBodyBones.RightLowerArm, HumanBodyBones.RightUpperArm, HumanBodyBones.RightHand, HumanBodyBones.LeftLowerArm, HumanBodyBones.LeftUpperArm, HumanBodyBones.LeftHand }.Contains(i)) {
            mouse += UnityEngine.Random.insideUnitCircle.normalized * 1;
            handDamaged = true;
        }
        if (new[] { HumanBodyBones.LeftFoot, HumanBodyBones.RightFoot, HumanBodyBones.LeftLowerLeg, HumanBodyBones.RightLowerLeg, HumanBodyBones.RightUpperLeg, HumanBodyBones.LeftUpperLeg }.Contains(i)) {
            legHitTime = Time.time + 0.4f * skin.hitSlowDown;
            legDamaged = true;
        }
    }
    public void RPCDie() {
        // -999 takes any life at or below that amount to zero or lower, which makes SetLife call
        // Die.
        RPCAddLife(-999);
    }

    /// <summary>
    /// Spawns a non-infinite buy zone at the body, five times larger and open for 9999 s, holding
    /// every owned weapon with its ammo info, then syncs it.
    /// </summary>
    public void RPCCreateDrop() {
        var buyZone = bs._LevelEditor.buyZonePrefab.Create(pos, Quaternion.identity, false, false, false) as WeaponShop;
        buyZone.Load();
        buyZone.infinite = buyZone.allWeapons = false;
        buyZone.timeToBuy = 9999;
        buyZone.boundsTr.localScale *= 5;
        buyZone.deadPlayerDrop = true;
        foreach (var i in guns)
            if (i.have)
                buyZone.weapons[i.id] += i.info;
        buyZone.Sync();
    }
    public void RPCCreateDropOld() {
        var weaponShopCollection = new WeaponShopCollection();
        foreach (var i in bs._Player.guns)
            if (i.have)
                weaponShopCollection[i.id] += i.info;

        // Serializes the local player's owned weapons into the shared stream and sends them with a
        // newly allocated view id, so each client builds the same drop.
        Base.ms.SetLength(0L);
        WeaponShop.WriteWeapons(Base.bw, weaponShopCollection);
        CallRPC(CreateDropOld, Base.ms.GetBuffer2(), PhotonNetwork.AllocateViewID());
    }
    [PunRPC]
    void CreateDropOld(ArraySegment<byte> bts, int id) {
        var buyZone = Instantiate(bs._LevelEditor.buyZonePrefab, pos, Quaternion.identity);
        buyZone.viewId = id;
        buyZone.infinite = buyZone.allWeapons = false;
        buyZone.timeToBuy =  9999;
        buyZone.boundsTr.localScale *= 5;
        buyZone.loaded = true;
        // The map icon is hidden when both the dead player and the killer are enemies of the
        // observer.
        buyZone.GetComponent<bl_MiniMapItem>().SetIcon(isEnemy && killedBy != null && killedBy.isEnemy ? null : playerClassPrefab.deadIcon);
        Base.ms.SetBuffer2(bts);
        buyZone.ReadWeapons(Base.br);
    }
    /// <summary>
    /// Runs on every client through SetLife, so the stats and team score below are sent only from
    /// the owner's client (deaths) or the killer's owner (kills) and are counted once.
    /// </summary>
    protected void Die(int weaponId, HumanBodyBones colliderId) {
        if (dead)
            return;
        if (IsMine)
            GC.Collect();
        bs.PlayOneShot(playerClassPrefab.dieSound, pos);
        // Switches to a carried C4 first, so the dropped current weapon is the bomb.
        if (c4 && c4.haveGun && curGun != c4)
            SelectGun(c4.id);
        if (skin.audio)
            skin.audio.enabled = false;
        if (IsMine) {
            curGun.RpcDropWeapon();
            if (guns.Any(a=>a.have)) {
                RPCCreateDrop();
            }
        }
        // Ragdolls and disables the body before the kill feed; killedBy stays set because only an
        // alive reset clears it.
        reset(false, Vector3.zero, -1);
        print("Die " + this + " Killed by:" + killedBy);
        if (IsMine && team != TeamEnum.Spectator) {
            CallRPC(SetPlayerDeaths, Deaths + 1);
        }
        if (killedBy == null)
            bs._Hud.RpcKillText(this + bs.gameRes.skullIcon);
        else {
            gunsDict.TryGetValue(weaponId, out var gun);
            var isHeead = colliderId == HumanBodyBones.Head;
            var gunIcon = gun != null && !string.IsNullOrEmpty(gun.weaponIcon) ? gun.weaponIcon : bs.gameRes.skullIcon;
            bs._Hud.RpcKillText(killedBy + " " + gunIcon + (isHeead ? bs.gameRes.headshotIcon : " ") + this);
            if (killedBy.dead && observing)
                bs._Hud.CenterText("Draw");
            if (observing)
                bs._ObsCamera.ObserverPlayer(killedBy);
            // Only enemy kills score. Kills involving a zombie on either side go to ZombieKills;
            // others go to Kills and add one point to the killer's team.
            if (killedBy.IsMine) {
                if (killedBy.IsEnemy(this))
                {
                    if (killedBy.zombie || zombie)
                        killedBy.CallRPC(killedBy.SetZombieKills, killedBy.ZombieKills + 1);
                    else
                        killedBy.CallRPC(killedBy.SetKills, killedBy.Kills + 1);
                    bs._Game.RpcAddTeamScore((Team)killedBy.team, 1);
                }
            }
            if (killedBy.observing)
                MultiKillSound();
            // Updated after MultiKillSound, so that check compares against the killer's previous
            // kill time.
            killedBy.lastTimeKill = Time.time;
            if (isHeead) {
                bs.PlayOneShot(playerClassPrefab.headShootSound, pos);
                if (killedBy.observing || observing)
                    bs._Game.PlayOneShot(bs._Game.res.headShotAnouncher);
            }
        }
        rendersCache.SetDirty();
        alive = false;
    }


    /// <summary>
    /// A kill within 2 s of the last one raises the streak, otherwise it restarts at 1. A streak of
    /// 2 plays the first sound and higher streaks move up the list, capped at the last one.
    /// </summary>
    bool MultiKillSound() {
        if (killedBy.observing && bs._Game.res.multiKillSounds.Length > 1) {
            if (Time.time - killedBy.lastTimeKill < 2)
                killedBy.multikill++;
            else
                killedBy.multikill = 1;
            if (killedBy.multikill > 1)
            {
                bs._Game.PlayOneShot(bs._Game.res.multiKillSounds[Mathf.Min(killedBy.multikill - 2, bs._Game.res.multiKillSounds.Length - 1)]);
                return true;
            }
        }
        return false;
    }
    public int Kills {
        get {
            return gameScore.kills.count;
        }
        set {
            gameScore.kills.count = value;
        }
    }
    public int ZombieKills {
        get {
            return gameScore.zombieKills.count;
        }
        set {
            gameScore.zombieKills.count = value;
        }
    }
    public int Deaths {
        get {
            return gameScore.deaths.count;
        }
        set {
            gameScore.deaths.count = value;
        }
    }
    public int ping {
        get {
            // The owner reads Photon's ping; remote copies convert the smoothed serialize delay to
            // milliseconds.
            return (int)(IsMine ? PhotonNetwork.GetPing() : pingSmooth * 1000);
        }
    }
    [PunRPC]
    void SetKills(int kills) {
        Kills = kills;
    }
    [PunRPC]
    void SetZombieKills(int kills) {
        ZombieKills = kills;
    }
    [PunRPC]
    void SetPlayerDeaths(int deaths) {
        Deaths = deaths;
    }
    public override string ToString() { return this ? playerName : ""; }
    public void OnPoint() {
        if (dead || bs._ObsPlayer.dead)
            return;
        // Only allies show a name and life; enemies clear the center text.
        bs._Hud.CenterText(bs._ObsPlayer.IsEnemy(this) ? null : playerName + " " + life);
    }

    public string playerName => pv == null ? "uknonwn" : pv.playerName;
    public override void OnDestroy() {
        base.OnDestroy();
        if (!exiting) {
            bs._Game.playersAll.Remove(this);
            bs._Game.playerCountChanged?.Invoke();
            if (vehicle)
                vehicle.pls.Remove(this);
        }
    }

    public bool bombIsNear {
        get {
            return bs._Game.BombPlace.Any(a => a.bounds.Contains(mpos));
        }
    }
    /// <summary>
    /// Yields each owned gun followed by the owned attachments that fit its weapon type and are in
    /// that gun's attachment slot.
    /// </summary>
    public IEnumerable<GunBase> getGunsForShop()
{
    foreach (var gun in guns.Where(a=>a.haveGun)) {
        yield return gun;
        foreach (var attachment in guns) {
            if (attachment is AttachmentBase a && a.haveGun && ext.Contains(a.weaponTypes, gun.weaponType) && gun.weaponAttachments.GetOrCreate(a.attachmentType) == attachment) {
                yield return attachment;
            }
        }
    }
}
    /// <summary>
    /// UpdateAlways runs even when dead. The rest is skipped when dead: local input or remote
    /// smoothing, then movement and gun updates unless a vehicle has taken control, then the
    /// out-of-bounds kill.
    /// </summary>
    public void Update() {
        UpdateAlways();
        if (dead)
            return;
        UpdatePubg();
        if (IsMine) {
            if (Android)
                UpdateAimBot();
            if (!bs.winActive && !bot)
                UpdateInput();
        } else
            UpdateRemote();

        if (vehicle && vehicle.takeControl) {

        } else {
            if (visibleOrBot)
                UpdateMove();
            foreach (var i in guns)
                if (i.active)
                    i.Update2();
        }
        if (FallCheck(pos))
            RPCDie();
    }
    Vector3 offsetPos;
    void UpdateRemote() {
        // Moves a capped step, syncPosMove per second, toward the pending network offset, then
        // lerps part of what remains, and subtracts the applied part so the offset is used up over
        // a few frames.
        var syncOffsetMove = Vector3.MoveTowards(Vector3.zero, offsetPos, deltaTime * bs.settings.syncPosMove);
        syncOffsetMove = Vector3.Lerp(syncOffsetMove, offsetPos, deltaTime * bs.settings.syncPosLerp);
        offsetPos -= syncOffsetMove;
        controller.Move(syncOffsetMove);
        mouse = Vector3.Slerp(mouse, syncRot, deltaTime * bs.settings.syncRotLerp);
    }

    /// <summary>
    /// Only the owner reports a fall below the level bounds, so only it sends the resulting death.
    /// </summary>
    bool FallCheck(Vector3 pos) {
        if (pos.y < bs._Game.bounds.min.y && IsMine) {
            Debug.DrawLine(pos, bs._Game.bounds.min, Color.red, 100);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Pressing the key again while holding a gun of that group advances cycle, so repeated presses
    /// rotate through the group's owned guns by modulo.
    /// </summary>
    public void FindGun(WeaponGroup weaponGroup) {
        var gunList = guns.Where(a => a.groupNumber == weaponGroup.Group && a.haveGun && a.canSelect).ToListNonAlloc();
        if (gunList.Count > 0) {
            if (curGun.groupNumber == weaponGroup.Group)
                weaponGroup.cycle++;
            RPCSelectGun(gunList[weaponGroup.cycle % gunList.Count].id);
        }
    }
    public void LastGun() {
        SelectNextGun(false);
    }

    public void RPCSelectGun(int i) {
        // Re-selects the current gun only if it was never initialised; other ids are sent only
        // when owned.
        if (gunsDict[i].haveGun)
            if (!gunsDict[i].inited || curGun.id != i)
                CallRPC(SelectGun, i);
    }
    [PunRPC]
    public void SelectGun(int i) {
        rendersCache.SetDirty();
        // Blocks fire on the new gun until the fire button is pressed again, because UpdateInput
        // reports Mouse0 as up while it is in unpressKey.
        unpressKey.Add(KeyCode.Mouse0);
        curGun = gunsDict[i];
        foreach (var gun in guns) gun.OnSelectGun(false);
        curGun.OnSelectGun(true);
    }
    public void SelectNextGun(bool reverse = false) {
        // Doubling the list lets the search wrap around. With [A,B,C] and C held, skipping past C
        // leaves A,B,C to search; if no owned selectable gun is found, the first enabled
        // selectable one is used.
        IEnumerable<GunBase> e = guns.Concat(guns);
        e = !reverse ? e : e.Reverse();
        var gun = e.SkipWhile(a => a != curGun).Skip(1).FirstOrDefault(a => a.haveGun && a.canSelect) ?? e.FirstOrDefault(a => !a.Disabled && a.canSelect);
        RPCSelectGun(gun.id);
    }
    void RPCSpray() {
        // Hits within 2 units of the camera get the spray offset 0.02–0.03 along the normal, so
        // the text sits just off the surface.
        if (Physics.Raycast(Cam.pos, Cam.transform.forward, out var hit, 2, Layer.levelMask))
            CallRPC(Spray, hit.point + hit.normal * UnityEngine.Random.Range(0.02f, 0.03f), Quaternion.LookRotation(-hit.normal), bs.userSettings.sprayText);
    }
    [PunRPC]
    public void Spray(Vector3 pos, Quaternion rot, string tag) {
        // At most one spray per player every 10 s; each is destroyed after 30 s.
        if (Time.time - sprayTime > 10) {
            this.PlayOneShot(bs.gameRes.spraySound);
            sprayTime = Time.time;
            var spray = Instantiate(bs.gameRes.SprayPrefab, pos, rot);
            spray.hideFlags = HideFlags.HideInHierarchy;
            spray.GetComponent<TextMesh>().text =tag;
            Destroy(spray, 30f);
        }
    }
    float sprayTime;

    void RPCSetCrouch(bool value) {
        // Only a real change is sent, at most once per 0.3 s (crouchSpeedFactor used as the
        // cooldown), and never for zombie or flying classes.
        if (crouch != value && Time.time - crouchTime > crouchSpeedFactor && !playerClassPrefab.zombie && !playerClassPrefab.flying)
            CallRPC(SetCrouch, value);
    }
    [PunRPC]
    void SetCrouch(bool value) {
        crouch = value;
        crouchTime = Time.time;
        animator.SetBool("crouch", crouch);
        // Halves or doubles the collider height and center, so crouch and stand calls must
        // alternate; the change check in RPCSetCrouch keeps them alternating.
        controller.center *= !value ? 2 : 0.5f;
        controller.height *= !value ? 2 : 0.5f;
    }
    public float crouchTime;

    public void RPCSetStref(bool b) {
        if (Streffing != b)
            CallRPC(SetStref, b);
    }
    [PunRPC]
    void SetStref(bool value) {
        Streffing = value;
    }
    void RPCSetRun(bool v) {
        if (running != v)
            CallRPC(SetRun, v);
    }
    [PunRPC]
    void SetRun(bool value) {
        running = value;
    }

    public bool MouseButton { get { return InputGetKey(KeyCode.Mouse0) && !running; } }
    void UpdateInput() {
        if (bs.winActive)
            return;
        Vector2 inputVec;
        // Sends only key state changes; keys held in unpressKey read as up until they are pressed
        // again.
        foreach (var pressKey in useKeys) {
            bool key = Input2.GetKey(pressKey) && !unpressKey.Contains(pressKey);
            if (keys[(int)pressKey] != key)
                CallRPC(SetKey, (int)pressKey, key);
        }
        unpressKey.RemoveWhere(Input2.GetKeyDown);

        inputVec = Input2.GetMouse();
        if (curGun.aiming)
            inputVec /= (!curGun.scope ? curGun.scopeFov : curGun.scope.scopeFov) * 0.5f;
        else {
            if (Android)
                if (crouch || MouseButton)
                    inputVec *= 0.6f;
        }
        // Yaw accumulates freely; pitch is normalized by clampAngle and limited to ±85.
        mouse = new Vector2(mouse.x + inputVec.x, Mathf.Clamp(inputVec.y + clampAngle(mouse.y), -85, 85));
        UpdateTriggers();

        foreach (var wg in playerClassPrefab.weaponGroups) {
            if (Input2.GetKeyDown(wg.keyCode))
                FindGun(wg);
        }
        if (Input2.GetKeyDown(KeyCode.J) && Physics.Raycast(Cam.pos, Cam.forward, out h, 10000, Layer.levelMask))
            CallRPC(SetMarker, h.point, Quaternion.LookRotation(-Cam.forward));

        if (Input2.GetKeyDown(KeyCode.G))
            curGun.RpcDropWeapon();
        if (Input2.GetKeyDown(KeyCode.T) && !string.IsNullOrEmpty(pv.stats.clan)) 
            RPCSpray();
        if (Base.scrollWhell != 0)
            SelectNextGun(Base.scrollWhell > 0);

        // A level hit within 1.2 units above the body forces crouch, so the player cannot stand up
        // into a low ceiling.
        bool hcolide = Raycast(mpos, Vector3.up * 0.5f, out h, 1.2f, Layer.levelMask) || false;
        RPCSetCrouch((Input2.GetKey(KeyCode.X) && skin.canCrouch && !running) || hcolide);
        RPCSetStref(Input2.GetKey(KeyCode.Mouse1));
        if (playerClassPrefab.EnableRun) {
            // Running needs Shift with W, no reload in progress and ground contact.
            RPCSetRun(Input2.GetKey(KeyCode.LeftShift) && Input2.GetKey(KeyCode.W) && !curGun.isReloading && isGrounded);
        }
        if (Input2.GetKeyDown(KeyCode.Space))
            if (isGrounded && !crouch && !playerClassPrefab.flying)
                CallRPC(Jump);
        if (Input2.GetKeyDown(KeyCode.R)) {
            curGun.RPCReload();
            GC.Collect();
        }
    }

    public WeaponShop nearestWeaponShop {
        get {
            WeaponShop nearestWeaponShop = null;
            float min = float.MaxValue;
            foreach (var i in bs._Game.objectItems) {
                var wshop = i as WeaponShop;
                if (wshop != null) {
                    // Keeps the closest shop that this player can buy from; returns null if none.
                    float v = Magnitude(wshop.pos - pos);
                    if (v < min && wshop.canBuy(this)) {
                        min = v;
                        nearestWeaponShop = wshop;
                    }
                }
            }
            return nearestWeaponShop;
        }
    }

    /// <summary>
    /// Reads the networked key array, so it gives the same result on every client. Back and
    /// sideways input is weaker than forward, and diagonals are normalized: W+A gives (-0.7,0,1) of
    /// length 1.22, scaled to length 1.
    /// </summary>
    public Vector3 GetMove() {
        var inputVel = Vector3.zero;
        if (playerClassPrefab.flying) {
            if (InputGetKey(KeyCode.Space))
                inputVel += Vector3.up;
            if (InputGetKey(KeyCode.X))
                inputVel += Vector3.down;
        }

        if (InputGetKey(KeyCode.W))
            inputVel += Vector3.forward;
        if (InputGetKey(KeyCode.S))
            inputVel += Vector3.back * (!running ? 0.7f : crouchSpeedFactor);
        if (InputGetKey(KeyCode.A))
            inputVel += Vector3.left * (!running ? 0.7f : crouchSpeedFactor);
        if (InputGetKey(KeyCode.D))
            inputVel += Vector3.right * (!running ? 0.7f : crouchSpeedFactor);
        return inputVel.magnitude > 1 ? inputVel.normalized : inputVel;
    }
    void UpdateAimBot() {
        if (Time.time - HitTime < 0)
            return;
        var rotation = bs._ObsCamera.transform.eulerAngles;
        if (bs.roomSettings.autoAimX >0 || bs.roomSettings.autoAimY > 0) {
            // Every 0.1 s, picks the first visible enemy whose head is within 2 units of the
            // screen-center point at its distance and has no walls in between.
            if (TimeElapsed(0.1f))
                AimBotenemy = bs._Game.players.FirstOrDefault(a => IsEnemy(a) && a.visible && (Camera.main.ScreenToWorldPoint(new Vector3(Screen.width / 2f, Screen.height / 2f, (a.pos - bs._ObsCamera.pos).magnitude)) - a.hpos).magnitude < 2 && CheckNoWalls(a.hpos));
            if (AimBotenemy != null) {
                var qua = Quaternion.LookRotation(AimBotenemy.hpos - Camera.main.transform.position).eulerAngles;
                var inputDir = new Vector2(Mathf.DeltaAngle(rotation.x, qua.x), Mathf.DeltaAngle(rotation.y, qua.y));
                // Step = angle difference × min(dt, 0.04) × 2 × strength / max(15, distance) × 10.
                // A 10° error at 30 units with dt 0.02 and strength 1 gives about 0.13.
                var y = inputDir.y * Mathf.Min(0.04f, Time.deltaTime) * ((float)bs.roomSettings.autoAimX * 2) / Mathf.Max(15, (pos - AimBotenemy.pos).magnitude) * 10;
                var x = inputDir.x * Mathf.Min(0.04f, Time.deltaTime) * ((float)bs.roomSettings.autoAimY * 2) / Mathf.Max(15, (pos - AimBotenemy.pos).magnitude) * 10;
                inputDir = new Vector3(x, y);
                mouse += inputDir;
            }
        }
    }

    Player AimBotenemy;
    public virtual void UpdateAlways() {
        if (IsMine)
            fps = (short)Mathf.RoundToInt(1 / Time.smoothDeltaTime);
        foreach (var i in audioSources)
            i.spatialize = !(observing && bs._ObsCamera.fpsCam);
        // Here alive means outside the zone circle. Zombies outside it regain 20 life per second
        // up to the class maximum, and a dead local non-spectator zombie respawns in place 2 s
        // after its last hit.
        bool alive = Magnitude(bs._Zone.pos - pos) > bs._Zone.radius;
        LogScreen(alive);
        if (alive && zombie) {
            if (dead && IsMine && !spectator && Time.time - HitTime > 2)
                RPCReset(true, pos, -1);
            else if (life < (int)lifeDef)
                life += Time.deltaTime * 20;
        }

        // Now it means outside the zone and a living non-zombie; it drives the outline and the map
        // icon.
        alive = alive && !deadOrZombie;
        var isEnemy = bs._ObsPlayer.IsEnemy(this);
        if (marker && marker.icon)
            marker.enabled = !isEnemy;
        playerMarker.SetIcon(alive || !isEnemy && !observing ? (!dead ? playerClassPrefab.aliveIcon : null) : null);
        if (!dead) {

            skin.transformCacheOutline.active = !observing? alive: false;
            skin.animator.cullingMode = observing ? AnimatorCullingMode.AlwaysAnimate : AnimatorCullingMode.CullUpdateTransforms;
            modelVisible = !(observing && bs._ObsCamera.fpsCam);
            // The camera height eases toward the skin's head bone, so crouch and animation move
            // the view smoothly.
            Cam.posy = Mathf.Lerp(Cam.pos.y, skin.headTransform.position.y, Time.deltaTime * 10);
        }
        hpos = Cam.pos;
    }


    protected Vector3 UpdateClimb(Vector3 moveVel) {
        // Climbing moves up while the view is not pitched below -0.1 in y, and down otherwise,
        // adds walk velocity and holds gravity at zero.
        moveVel += ((Cam.transform.forward.y > -0.1f ? Vector3.up : -Vector3.up) * (0.08f * deltaTime * 50));
        moveVel += vel * deltaTime;
        gVel = Vector3.zero;
        return moveVel;
    }

    public void RPCSetClimb(bool v) {
        if (climb != v)
            CallRPC(SetClimb, v);
    }
    [PunRPC]
    public virtual void SetClimb(bool v) {
        climb = v;
    }

    Vector2 syncRot;
    /// <summary>
    /// Serialize reads or writes depending on direction, so one path handles both. The delay is
    /// PhotonNetwork.time minus the send timestamp, smoothed by 10% per message.
    /// </summary>
    protected void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info) {
        Vector3 pos = this.pos;
        syncRot = mouse;
        stream.Serialize(ref pos);
        stream.Serialize(ref syncRot);
        stream.Serialize(ref fps);
        var pingMs = (float)(PhotonNetwork.time - info.timestamp);
        pingSmooth = Mathf.Lerp(pingSmooth, Mathf.Max(0, pingMs), 0.1f);
        if (stream.isReading) {
            // Snaps when more than 10 units off; otherwise the difference becomes offsetPos for
            // UpdateRemote to apply gradually. Vertical errors under 0.1 are dropped so grounded
            // players do not bob.
            if (Vector3.Distance(this.pos, pos) > 10)
                this.pos = pos;

            Debug.DrawLine(this.pos, pos, Color.yellow, 2);
            offsetPos = pos - this.pos;
            if (Mathf.Abs(offsetPos.y) < 0.1f)
                offsetPos.y = 0;
        }
    }
    float pingSmooth;
    public void UpdateCollisions(Vector3 mVel) {
        var oldPos = pos;
        CollisionFlags ef = controller.Move(mVel);
        ControllerVelSmooth = Vector3.Lerp(ControllerVelSmooth, controller.velocity, Time.deltaTime * 20);
        ControllerIsGrounded = (controller.isGrounded || playerClassPrefab.flying || climb);
        var add = pos - oldPos;
        // On ground, upward motion is shortened by its height times ClimbFriction. A move of
        // (0.1,0.1,0) with friction 0.5 goes from 0.141 to 0.091 in the same direction.
        if (playerClassPrefab.ClimbFriction > 0 && add.y > 0 && ControllerIsGrounded)
            pos = oldPos + add.normalized * (add.magnitude - Mathf.Abs(add.y) * (float)playerClassPrefab.ClimbFriction);
        if (!IsMine)
            return;
        // Fall damage is judged on the owner only, on landing after the grounded window has
        // expired. Speed × fallDamageFactor below -10 costs three times the speed in life (-12
        // gives -36); from -10 to -7 it slows the legs; below -0.6 it applies at least a 0.2 s
        // slow.
        if (ef.HasAllFlags(CollisionFlags.Below)) {
            var v = mVel.y / Time.deltaTime * (float)playerClassPrefab.fallDamageFactor;
            if (!isGrounded) {
                if (v < -4)
                    print("moveVelY " + v + controller.isGrounded + " dont damage " + dontDamageOnFall);
                if (dontDamageOnFall) {
                    dontDamageOnFall = false;
                    return;
                }
                if (v < -10) {
                    vel = gVel = Vector3.zero;
                    RPCAddLife((int)(v * 3), -1, -1, HumanBodyBones.LeftUpperLeg);
                    this.PlayOneShot(playerClassPrefab.fallSound);
                } else if (v < -7) {
                    legHitTime = Time.time + 0.4f * skin.hitSlowDown;
                    WalkSound();
                    bs._ObsCamera.PlayDamageAnim();
                }
                if (v < -0.6f)
                    legHitTime = Mathf.Max(legHitTime, Time.time + 0.2f * skin.hitSlowDown);
            }
        }
    }

    /// <summary>
    /// Created on first use; the stored platform pose is reset so the first LateUpdate carry uses
    /// fresh values.
    /// </summary>
    public Transform node { get {
            if (!m_node) {
                m_node = new GameObject("node").transform;
                platformPos = Vector3.zero;
                platformRot = Quaternion.identity;
            }
            return m_node;
        }
    }
    Transform m_node;
    public void OnControllerColliderHit(ControllerColliderHit hit) {
    }

    [PunRPC]
    public void SetMarker(Vector3 pos, Quaternion rot) {
        if (observing)
            bs._Hud.CenterText("Distance: " + (int)(pos - this.pos).magnitude + "m", 2);
        // The minimap marker is created once and then only moved; reset destroys it when the alive
        // state changes.
        if (!marker) {
            var inf = new bl_MiniMapItemInfo(pos);
            inf.Size = 25;
            inf.Color = Color.yellow;
            marker = bs._bl_MiniMap.CreateNewItem(inf);
            marker.target2 = skin.transform;
        }
        marker.Target.position = pos;
        marker.Target.rotation = rot;
    }
    internal System.Collections.Generic.HashSet<KeyCode> unpressKey = new System.Collections.Generic.HashSet<KeyCode>();
    public enum KeyAction { KeyDown, KeyUp, Key };
    /// <summary>
    /// Keys mirrored to other clients through SetKey.
    /// </summary>
    KeyCode[] useKeys = { KeyCode.A, KeyCode.D, KeyCode.W, KeyCode.S, KeyCode.Space, KeyCode.LeftShift, KeyCode.R, KeyCode.Mouse0, KeyCode.Mouse1, KeyCode.Mouse2, KeyCode.Mouse3, KeyCode.Mouse4, KeyCode.Mouse5, KeyCode.Backspace, KeyCode.F, KeyCode.G, KeyCode.H, KeyCode.X, KeyCode.E, KeyCode.Q};
    /// <summary>
    /// 400 entries cover the Unity KeyCode values used here, including the mouse buttons in the
    /// 320s.
    /// </summary>
    internal bool[] keys = new bool[400];
    internal KeyAction[] keyAction = new KeyAction[400];

    [PunRPC]
    public void SetKey(int a, bool k) {
        // Codes from the network outside the arrays are dropped.
        if (a < 0 || a >= keys.Length || a >= keyAction.Length)
            return;
        keys[a] = k;
        keyAction[a] = (k ? KeyAction.KeyDown : KeyAction.KeyUp);
    }

    /// <summary>
    /// Consumes the edge: a KeyDown reads true once and then becomes a plain held state.
    /// </summary>
    public bool InputGetKeyDown(KeyCode keyCode) {
        var r = keyAction[(int)keyCode] == KeyAction.KeyDown;
        if (r)
            keyAction[(int)keyCode] = KeyAction.Key;
        return r;
    }
    public bool InputGetKeyUp(KeyCode keyCode) {
        var r = keyAction[(int)keyCode] == KeyAction.KeyUp;
        if (r)
            keyAction[(int)keyCode] = KeyAction.Key;
        return r;
    }
    public bool InputGetKey(KeyCode keyCode) {
        return keys[(int)keyCode];
    }
    public List<Cast> castsStack = new List<Cast>();

    /// <summary>
    /// Walks the stack from the top so removal does not shift the entries still to visit. Expired
    /// entries go; only the topmost and any Vodka effect tick down and update.
    /// </summary>
    private void UpdatePubg() {
        for (int i = castsStack.Count - 1; i >= 0; i--)
        {
            var a = castsStack[i];
            if (a.time < 0) {
                castsStack.RemoveAt(i);
                continue;
            }
            if (i == castsStack.Count - 1 || a.medkit is Vodka) {
                a.time -= Time.deltaTime;
                a.medkit.UpdateEffect();
            }
        }
        // Debug keys: K attaches a custom camera to another living non-zombie player, G plays the
        // fly animation and H fires the interrupt trigger.
        if (IsMine && KeyDebugDown(KeyCode.K, "Find Other player")) {
            var pl = bs._Game.players.FirstOrDefault(a => a.alive && a != this && !a.deadOrZombie);
            if (pl != null)
                bs._ObsCamera.customCamera = new GameObject("Custom camera").Component<CustomCamera>(a => a.target = pl.Cam.transform);
        }
        if (KeyDebug(KeyCode.G, "Fade(Anims.fly)"))
            Fade(Anims.fly);
        if (KeyDebug(KeyCode.H, "AnimParams.Interrupt"))
            SetTrigger(AnimParams.Interrupt);
    }
    public PosRot GetSpawnStartPos(TeamEnum teamEnum) {
        // Zombies spawn at a random one of the 10 generated spawns farthest from the zone center.
        if (spawnAsZombie)
            return bs._Game.GeneratedSpawnsInZone.OrderByDescending(a => Magnitude(a.pos - bs._Zone.pos)).Take(10).Random();
        if (bs._Game.spawns.Any() && !bs.roomSettings.randomZonePlacement) {
            if (GameTypes.NoTeams) {
                // Takes the spawn with the highest spawnTime, breaking ties randomly, and stamps
                // it with the current time.
                var spawn = bs._Game.spawns.OrderByDescending(a => a.spawnTime).ThenBy(a=> UnityEngine.Random.value).FirstOrDefault();
                if (spawn) {
                    spawn.spawnTime = Time.time;
                    return spawn.spawn;
                }
            } else {
                // Team spawns sorted by viewId are handed out by this player's index among its
                // team, wrapping: the fifth player with four spawns gets the first.
                var spawns = bs._Game.spawns.Where(a => (!GameTypes.NoTeams ? (Team)a.team : Team.Both) == (Team)teamEnum).OrderBy(a => a.viewId).ToArray();
                var i = bs._Game.players.Where(a => a.team == teamEnum).IndexOf(this);
                if (spawns.Any())
                    return spawns[i % spawns.Length].spawn;
            }
            print("Spawns not found " + teamEnum);
        }
        // Falls back to a random generated zone spawn of this team, then to any generated zone
        // spawn.
        var list = Temp<PosRot>.GetTempList();
        foreach(var i in bs._Game.GeneratedSpawnsInZone)
            if (i.team == teamEnum) {
                list.Add(i);
                Debug.DrawRay(i.pos, Vector3.up, Color.white, 5);
            }
        var random = list.Random();
        if (random != null)
            Debug.DrawRay(random.pos, Vector3.up * 2, Color.red, 5);
        print("ZoneSize:" + bs._Zone.WhiteCircle.radius + " random:" + ext.lastRandom + " cnt:" + list.Count);
        return random ?? bs._Game.GeneratedSpawnsInZone.Random();
    }
    public struct TriggerCollider { public Collider collider; public ITrigger trigger; }
    private List<TriggerCollider> triggers = new List<TriggerCollider>();
    /// <summary>
    /// Only the owner reports ongoing contact; the trigger is looked up on the collider's root
    /// object.
    /// </summary>
    public void OnTriggerStay(Collider c) {
        if (!IsMine)
            return;
        var trigger = c.transform.root.GetComponentNonAlloc<ITrigger>();
        if (trigger == null)
            return;
        trigger.TriggerStay(this);
    }

    public void OnTriggerEnter(Collider c) {
        // Platform parenting runs on every client so remote copies are carried too; ITrigger
        // callbacks run for the owner only.
        if (c.tag == "Platform") {
            node.SetParent(c.transform, true);
            onPlatform = true;
        }
        if (!IsMine)
            return;

        var trigger = c.transform.GetComponentInParent<ITrigger>();
        if (trigger != null) {
            triggers.Add(new TriggerCollider() { collider = c, trigger = trigger });
            trigger.TriggerEnter(this);
        }
    }

   
    public void OnTriggerExit(Collider c) {
        if (c.tag == "Platform") {
            node.SetParent(null);
            onPlatform = false;
        }
        if (!IsMine)
            return;
        var itrigger = c.transform.GetComponentInParent<ITrigger>();
        if (itrigger != null) {
            // Drops every entry for this trigger, even if other of its colliders are still
            // overlapping.
            triggers.RemoveAll(a => a.trigger == itrigger);
            itrigger.TriggerExit(this);
        }

    }
    bool onPlatform;
    ObscuredVector3 platformPos;
    Quaternion platformRot;

    ObscuredVector3 platformMove;

    /// <summary>
    /// Triggers whose collider was destroyed never get OnTriggerExit, so they are exited here; the
    /// rest receive a stay each input frame.
    /// </summary>
    void UpdateTriggers() {
        foreach (var i in triggers)
            if (!i.collider)
                i.trigger.TriggerExit(this);
        triggers.RemoveAll(a => !a.collider);
        foreach (var i in triggers)
            i.trigger.TriggerStay(this);
    }

}
