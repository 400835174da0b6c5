/// <summary>
/// Drives one runner on the track. Start spawns a visible model (man) and a shadow as separate
/// objects, and each frame Update moves this object's own transform and eases the model toward it.
/// Ordinary runners (id other than -1) get a random body and may carry an item. The featured runner
/// (id == -1) uses starPrefab[star] and carries a follow camera and a bobbing pointer. Raycasts
/// against proxyMask align the runner, find ground and lane edges; runnerMask drives slowing and
/// lane changes; barrierMask drives jumps. hitMan, removeMan, removeStar and killStar end a runner
/// by destroying shad, man and this object, calling into playerScript, setupScript and guiScript on
/// the featured path.
/// </summary>
[System.Serializable]
public class manScript : UnityEngine.MonoBehaviour
{

    public UnityEngine.GameObject[] manPrefab;
    public UnityEngine.GameObject[] starPrefab;
    public UnityEngine.LayerMask proxyMask;
    public UnityEngine.LayerMask runnerMask;
    public UnityEngine.LayerMask barrierMask;
    public UnityEngine.AudioClip[] sounds;
    public UnityEngine.GameObject[] pups;
    public UnityEngine.GameObject manShadow;
    public UnityEngine.GameObject pointer;
    /// <summary>
    /// -1 marks the featured runner and any other value an ordinary one; it must be set before
    /// Start runs, since Start branches on it.
    /// </summary>
    [UnityEngine.HideInInspector]
    public int id;
    /// <summary>
    /// Index into starPrefab, copied from setupSc.starId in Start.
    /// </summary>
    [UnityEngine.HideInInspector]
    public int star;
    [UnityEngine.HideInInspector]
    public UnityEngine.GameObject starCam;
    /// <summary>
    /// Set once the player's trackCounter passes the track piece under the featured runner;
    /// resetMan clears it so that check can fire again.
    /// </summary>
    [UnityEngine.HideInInspector]
    public bool behind;
    private UnityEngine.GameObject gameGui;
    private guiScript guiSc;
    private UnityEngine.GameObject bull;
    private UnityEngine.GameObject setupGo;
    private setupScript setupSc;
    private float speed;
    /// <summary>
    /// Lane 1 to 3. getLane places each at a fixed inward offset from the edge its ray hits, so
    /// higher numbers lie further toward -right.
    /// </summary>
    private int lane;
    private int section;
    /// <summary>
    /// Set by switchLane and cleared one second later by endSwitch, so a blocked runner does not
    /// retry a lane change every frame.
    /// </summary>
    private bool switching;
    private bool isHit;
    private UnityEngine.GameObject playerGo;
    private playerScript playerSc;
    private bool jumping;
    private UnityEngine.GameObject pup;
    /// <summary>
    /// -1 means no item; otherwise an index into pups that also selects the attach bone in Update
    /// and the playerScript reward in hitMan.
    /// </summary>
    private int pupId = -1;
    private string sex;
    private int sexId;
    private UnityEngine.GameObject shad;
    private UnityEngine.GameObject starPtr;
    [UnityEngine.HideInInspector]
    public UnityEngine.GameObject man;
    public virtual void Start()
    {
        bull = UnityEngine.GameObject.Find("bull");
        setupGo = UnityEngine.GameObject.FindWithTag("setup");
        setupSc = (setupScript)setupGo.GetComponent(typeof(setupScript));
        star = setupSc.starId;
        playerGo = UnityEngine.GameObject.Find("player");
        playerSc = (playerScript)playerGo.GetComponent(typeof(playerScript));
        gameGui = UnityEngine.GameObject.Find("Gui");
        guiSc = (guiScript)gameGui.GetComponent(typeof(guiScript));
        // Speed also sets the footstep pitch, for example 3.0 gives 0.9; the featured branch later
        // overrides speed to 3.4 but keeps the pitch set here.
        speed = UnityEngine.Random.Range(2.5f, 3.5f);
        this.GetComponent<UnityEngine.AudioSource>().pitch = speed * 0.3f;
        if (id == -1)
        {
            // With no featured runner left to show, or once the game is over, Start stops here, so
            // man, shad and the lane setup are never made for this object, and Update is turned off.
            if (star > playerSc.maxStars || playerSc.gameState == "gameOver")
            {
                this.enabled = false;
                return;
            }

            starCam = UnityEngine.GameObject.Find("starCam");
            man = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.starPrefab[star], new UnityEngine.Vector3(0, 0, 0), UnityEngine.Quaternion.identity);
            man.transform.localScale = new UnityEngine.Vector3(1, 1, 1);
            this.sex = "man";
            this.sexId = 0;
            starCam.transform.position = new UnityEngine.Vector3(0, 0, 0);
            starCam.transform.rotation = UnityEngine.Quaternion.identity;
            UnityEngine.Quaternion camRot = starCam.transform.rotation;
            camRot.y = 180;
            starCam.transform.rotation = camRot;
            // Parenting with worldPositionStays false keeps the zeroed local pose under man;
            // Translate then moves the camera 0.32 up and 0.9 back in its own space.
            starCam.transform.SetParent(man.transform, false);
            starCam.transform.Translate(0.0f, 0.32f, -0.9f);
            speed = 3.4f;
            setupSc.isStar = true;
            starPtr = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(pointer, new UnityEngine.Vector3(0, 0, 0), UnityEngine.Quaternion.identity);
            starPtr.transform.position = new UnityEngine.Vector3(0, 0, 0);
            starPtr.transform.SetParent(man.transform, true);
            starPtr.transform.Translate(0, 0.5f, 0);
            // A second copy goes to playerSc.starMan, named after the prefab so that showMissed
            // and removeMan can find it with GameObject.Find instead of making another.
            playerSc.starMan = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.starPrefab[star], new UnityEngine.Vector3(0, 0, 0), UnityEngine.Quaternion.identity);
            playerSc.starMan.name = this.starPrefab[star].name;
            this.StartCoroutine(playerSc.showCut(0));
            this.Invoke("sspaw", 2);
            guiSc.showSearchBack(false);
        }
        else
        {
            this.sexId = UnityEngine.Random.Range(0, 2);
            this.sex = "man";
            if (this.sexId == 1)
            {
                this.sex = "woman";
            }

            man = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.manPrefab[this.sexId], new UnityEngine.Vector3(0, 0, 0), UnityEngine.Quaternion.identity);
            // Height scale grows with speed: speed 2.5 gives 0.9 and 3.5 gives 1.0.
            man.transform.localScale = new UnityEngine.Vector3(1, 0.65f + speed * 0.1f, 1);
        }

        man.transform.position = this.gameObject.transform.position;
        shad = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.manShadow, new UnityEngine.Vector3(0, 0, 0), UnityEngine.Quaternion.identity);
        // Only male ordinary runners can carry an item, at 1 in 2 odds, since the int
        // Random.Range(1, 3) returns 1 or 2.
        if (this.sexId == 0 && this.id > -1 && UnityEngine.Random.Range(1, 3) == 2)
        {
            this.pupId = 1;
            // Until playerSc.dist exceeds 200 the item is always pups[1]; after that any entry of
            // pups can be chosen.
            if (!(playerSc.dist <= 200))
            {
                this.pupId = UnityEngine.Random.Range(0, this.pups.Length);
            }

            this.pup = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.pups[this.pupId], new UnityEngine.Vector3(0, 0, 0), UnityEngine.Quaternion.identity);
            this.pup.transform.parent = man.transform;
        }

        manHookScript hook = (manHookScript)man.GetComponent(typeof(manHookScript));
        hook.manP = this.gameObject;
        lane = UnityEngine.Random.Range(1, 4);
        this.getLane(lane);
        // looking schedules itself again each time, so this starts a loop that runs until hitMan
        // cancels it.
        this.Invoke("looking", UnityEngine.Random.Range(1, 10));
        this.animSpeeds();
        // A random delay of up to half a second keeps runners' footstep sounds out of step with
        // each other.
        this.Invoke("steps", UnityEngine.Random.Range(0.0f, 0.5f));
        man.GetComponent<UnityEngine.Animation>().CrossFade(this.sex + "_" + "run");
    }

    public virtual void animSpeeds()
    {
        // These fixed clip speeds are also restored through this method when slow motion ends in
        // Update.
        man.GetComponent<UnityEngine.Animation>()[this.sex + "_" + "hit1"].speed = 1.5f;
        man.GetComponent<UnityEngine.Animation>()[this.sex + "_" + "lookLeft"].speed = 2;
        man.GetComponent<UnityEngine.Animation>()[this.sex + "_" + "lookRight"].speed = 2;
        man.GetComponent<UnityEngine.Animation>()[this.sex + "_" + "jump"].speed = 2;
    }

    public virtual void steps()
    {
        this.GetComponent<UnityEngine.AudioSource>().Play();
    }

    public virtual void endSwitch()
    {
        switching = false;
    }

    public virtual void looking()
    {
        // Values 1 and 2 start a glance held for 1 to 2 seconds; 3 returns to the run clip for 3
        // to 5 seconds.
        int look = UnityEngine.Random.Range(1, 4);
        if (look == 1)
        {
            man.GetComponent<UnityEngine.Animation>().CrossFade(this.sex + "_" + "lookLeft");
            this.Invoke("looking", UnityEngine.Random.Range(1, 3));
        }
        else if (look == 2)
        {
            man.GetComponent<UnityEngine.Animation>().CrossFade(this.sex + "_" + "lookRight");
            this.Invoke("looking", UnityEngine.Random.Range(1, 3));
        }
        else
        {
            man.GetComponent<UnityEngine.Animation>().CrossFade(this.sex + "_" + "run");
            this.Invoke("looking", UnityEngine.Random.Range(3, 6));
        }
    }

    public virtual void switchLane()
    {
        switching = true;
        this.Invoke("endSwitch", 1);
        // Each move first casts 0.4 units toward the target side for another runner and leaves
        // lane unchanged if one is there. Edge lanes can only move to 2; the middle lane tries a
        // random side first and then the other.
        if (lane == 1)
        {
            if (!UnityEngine.Physics.Raycast(this.transform.position, this.transform.right, 0.4f, this.runnerMask.value))
            {
                lane = 2;
            }
        }
        else if (lane == 3)
        {
            if (!UnityEngine.Physics.Raycast(this.transform.position, -this.transform.right, 0.4f, this.runnerMask.value))
            {
                lane = 2;
            }
        }
        else
        {
            int side = UnityEngine.Random.Range(1, 3);
            if (side == 2)
            {
                if (!UnityEngine.Physics.Raycast(this.transform.position, -this.transform.right, 0.4f, this.runnerMask.value))
                {
                    lane = 3;
                }
                else if (!UnityEngine.Physics.Raycast(this.transform.position, this.transform.right, 0.4f, this.runnerMask.value))
                {
                    lane = 1;
                }
            }
            else if (!UnityEngine.Physics.Raycast(this.transform.position, this.transform.right, 0.4f, this.runnerMask.value))
            {
                lane = 1;
            }
            else if (!UnityEngine.Physics.Raycast(this.transform.position, -this.transform.right, 0.4f, this.runnerMask.value))
            {
                lane = 3;
            }
        }
    }

    public virtual void Update()
    {
        var hit = new UnityEngine.RaycastHit();
        // Stays 0 unless the featured runner reads a numeric piece name below it this frame.
        int starPiece = 0;
        if (id == -1)
        {
            // A featured runner that has been hit skips all of Update, including movement.
            if (isHit)
            {
                return;
            }

            var ptrPos = starPtr.transform.position;
            // The pointer bobs between world heights 0.5 and 0.7.
            ptrPos.y = 0.6f + UnityEngine.Mathf.Sin(UnityEngine.Time.time * 10) * 0.1f;
            starPtr.transform.position = ptrPos;
            // Camera distance is clamped to 2.5..15 and the target field of view is 1.5 times it;
            // for example, 10 units gives 15 degrees. The field of view steps 0.1 per frame toward
            // the target, widens every frame once behind, and never drops below 6.
            float camDist = UnityEngine.Vector3.Distance(playerSc.gameCamera.transform.position, this.transform.position);
            if (!(camDist <= 15))
            {
                camDist = 15;
            }

            if (!(camDist >= 2.5f))
            {
                camDist = 2.5f;
            }

            float targetFov = camDist * 1.5f;
            if (!behind)
            {
                if (!(starCam.GetComponent<UnityEngine.Camera>().fieldOfView >= targetFov))
                {
                    starCam.GetComponent<UnityEngine.Camera>().fieldOfView += 0.1f;
                }

                if (!(starCam.GetComponent<UnityEngine.Camera>().fieldOfView <= targetFov))
                {
                    starCam.GetComponent<UnityEngine.Camera>().fieldOfView -= 0.1f;
                }
            }
            else
            {
                starCam.GetComponent<UnityEngine.Camera>().fieldOfView += 0.1f;
            }

            if (!(starCam.GetComponent<UnityEngine.Camera>().fieldOfView >= 6))
            {
                starCam.GetComponent<UnityEngine.Camera>().fieldOfView = 6;
            }

            if (!behind)
            {
                // Track piece names shorter than 4 characters are read as piece numbers; a player
                // trackCounter above that number means the player has passed the featured runner.
                if (UnityEngine.Physics.Raycast(this.transform.position + new UnityEngine.Vector3(0, 0.25f, 0), -this.transform.up, out hit, 0.5f, this.proxyMask.value))
                {
                    string pieceName = hit.collider.name;
                    if (pieceName.Length < 4)
                    {
                        starPiece = UnityScript.Lang.UnityBuiltins.parseInt(pieceName);
                        if (playerSc.trackCounter > starPiece)
                        {
                            behind = true;
                        }
                    }
                }

                // Runs only on the frame behind first turns true: it notifies the GUI and sound,
                // slows to 0.5 and schedules showMissed 3 seconds later.
                if (behind)
                {
                    guiSc.characterBack(2);
                    playerSc.passedSound();
                    isHit = false;
                    speed = 0.5f;
                    this.Invoke("showMissed", 3);
                }
            }
        }

        var moveSpeed = speed;
        // starPiece is still 0 for ordinary runners and for frames with no numeric piece, so only a
        // featured runner more than one piece ahead of the player slows down.
        if (starPiece > playerSc.trackCounter + 1)
        {
            moveSpeed *= 0.5f;
            print("slow down");
        }

        // While the hit clip plays, ordinary runners are set 1.4 ahead of the bull and lowered by
        // one frame's deltaTime*6. This is not a growing fall, because the position is taken from
        // the bull again each frame.
        if (isHit)
        {
            if (!man.GetComponent<UnityEngine.Animation>().IsPlaying(this.sex + "_" + "hit1"))
            {
                isHit = false;
            }

            if (id != -1)
            {
                this.transform.position = bull.transform.position;
                this.transform.Translate(UnityEngine.Vector3.forward * 1.4f);
                this.transform.Translate(-UnityEngine.Vector3.up * (UnityEngine.Time.deltaTime * 6));
            }
        }

        // A proxy piece directly ahead turns this runner to that piece's rotation, which is how
        // runners follow the track's direction.
        if (UnityEngine.Physics.Raycast(this.transform.position, this.transform.forward, out hit, 0.5f, this.proxyMask.value))
        {
            this.transform.rotation = hit.transform.rotation;
        }

        // With no proxy surface within 0.5 below, an ordinary runner is removed at once, while the
        // featured runner only stops.
        if (!UnityEngine.Physics.Raycast(this.transform.position + new UnityEngine.Vector3(0, 0.25f, 0), -this.transform.up, out hit, 0.5f, this.proxyMask.value))
        {
            if (id != -1)
            {
                removeMan();
            }
            else
            {
                speed = 0;
                print("reset star");
            }
        }
        else
        {
            // The shadow takes the model's x and z and the ground hit's height, then is lifted
            // 0.02 in its own space so it sits just above the surface.
            shad.transform.position = man.transform.position;
            UnityEngine.Vector3 shadPos = shad.transform.position;
            shadPos.y = hit.point.y;
            shad.transform.position = shadPos;
            shad.transform.Translate(0, 0.02f, 0);
        }

        if (id > -1)
        {
            // An ordinary runner with another runner within 1 unit ahead moves at a quarter speed.
            if (UnityEngine.Physics.Raycast(man.transform.position, this.transform.forward, 1, this.runnerMask.value))
            {
                moveSpeed *= 0.25f;
            }
        }

        // Another runner within 0.5 ahead triggers a lane change unless one is already pending or
        // the runner is jumping.
        if (UnityEngine.Physics.Raycast(man.transform.position, this.transform.forward, 0.5f, this.runnerMask.value))
        {
            if (!switching)
            {
                if (!jumping)
                {
                    switchLane();
                }
            }
        }

        if (!jumping)
        {
            // A barrier within 0.5 starts a jump; runAnim restores the run clip and clears jumping
            // 0.3 seconds later.
            if (UnityEngine.Physics.Raycast(man.transform.position, this.transform.forward, 0.5f, this.barrierMask.value))
            {
                man.GetComponent<UnityEngine.Animation>().CrossFade(this.sex + "_" + "jump");
                this.Invoke("runAnim", 0.3f);
                jumping = true;
            }
        }

        // Re-snapping every frame keeps the sideways position at the lane offset after forward
        // moves and rotation changes.
        this.getLane(lane);
        if (jumping && id > -1)
        {
            moveSpeed *= 0.75f;
        }

        if (playerSc.slowMo)
        {
            // Slow motion scales both movement and the current clip by half of slowMoSpeed. When
            // it ends, animSpeeds restores the fixed speeds only if the clip still runs at that
            // scaled value.
            moveSpeed *= playerSc.slowMoSpeed / 2;
            man.GetComponent<UnityEngine.Animation>()[man.GetComponent<UnityEngine.Animation>().clip.name].speed = playerSc.slowMoSpeed / 2;
        }
        else if (man.GetComponent<UnityEngine.Animation>()[man.GetComponent<UnityEngine.Animation>().clip.name].speed == playerSc.slowMoSpeed / 2)
        {
            this.animSpeeds();
        }

        if (!isHit)
        {
            this.transform.Translate(UnityEngine.Vector3.forward * (UnityEngine.Time.deltaTime * moveSpeed));
        }

        man.transform.rotation = UnityEngine.Quaternion.Slerp(man.transform.rotation, this.transform.rotation, UnityEngine.Time.deltaTime * 5);
        man.transform.position = UnityEngine.Vector3.Lerp(man.transform.position, this.transform.position, UnityEngine.Time.deltaTime * 3);
        if (!isHit)
        {
            // The run clip speed is 0.8 times moveSpeed, with a floor of 1: 3.0 gives 2.4, and 0.5
            // gives 1.
            float runAnimSpeed = moveSpeed * 0.8f;
            if (!(runAnimSpeed >= 1))
            {
                runAnimSpeed = 1;
            }

            man.GetComponent<UnityEngine.Animation>()[this.sex + "_" + "run"].speed = runAnimSpeed;
        }

                // The item is re-posed every frame onto a bone by index: pups[0] on bone 11 and
                // pups[1] on bone 14, each with a fixed offset. Other pupId values get no
                // placement here.
                if (pupId != -1)
                {
                    if (pupId == 0)
                    {
                        this.pupPos(11, new UnityEngine.Vector3(0.01135397f, 0.03178464f, -0.0130551f), new UnityEngine.Vector3(0, 0, -60));
                    }
                    else
                    {
                        if (pupId == 1)
                        {
                            this.pupPos(14, new UnityEngine.Vector3(0.001f, 0.043f, 0.012f), new UnityEngine.Vector3(356.6998f, 108.2921f, 267.4771f));
                        }
                    }
                }
    }

    public virtual void pupPos(int bid, UnityEngine.Vector3 pos, UnityEngine.Vector3 rot)
    {
        // The bone list comes from GetComponentsInChildren, which includes man's own transform at
        // index 0; a bid past the end matches no i, so nothing moves.
        UnityEngine.Component[] bones = man.GetComponentsInChildren(typeof(UnityEngine.Transform));
        for (int i = 0; i < bones.Length; i++)
        {
            if (i == bid)
            {
                pup.transform.position = bones[bid].transform.position;
                pup.transform.rotation = bones[bid].transform.rotation;
                pup.transform.Rotate(rot);
                pup.transform.Translate(pos);
            }
        }
    }

    public virtual UnityEngine.Transform getRootBone()
    {
        // Index 0 is man's own transform, since GetComponentsInChildren includes the object it is
        // called on.
        UnityEngine.Component[] bones = man.GetComponentsInChildren(typeof(UnityEngine.Transform));
        return bones[0].transform;
    }

    public virtual void getLane(int opt)
    {
        var hit = new UnityEngine.RaycastHit();
        // A 2-unit ray to the right finds the track edge; the runner moves to the hit point, then
        // 0.3, 0.7 or 1.1 back for lanes 1, 2 or 3. With no hit, the position is kept, and other
        // opt values stay on the hit point.
        if (UnityEngine.Physics.Raycast(this.transform.position, this.transform.right, out hit, 2, this.proxyMask.value))
        {
            this.transform.position = hit.point;
            if (opt == 1)
            {
                this.transform.Translate(-0.3f, 0, 0);
            }
            else if (opt == 2)
            {
                this.transform.Translate(-0.7f, 0, 0);
            }
            else if (opt == 3)
            {
                this.transform.Translate(-1.1f, 0, 0);
            }
        }
    }

    public virtual void hitMan()
    {
        // The clip replays and looking is cancelled even on repeat hits; only the steps after the
        // isHit check run once per runner.
        man.GetComponent<UnityEngine.Animation>().Play(this.sex + "_" + "hit1");
        man.GetComponent<UnityEngine.Animation>()[this.sex + "_" + "hit1"].speed = 1.5f;
        this.CancelInvoke("looking");
        if (id == -1)
        {
            UnityEngine.Object.Destroy(starPtr);
        }

        if (isHit)
        {
            return;
        }

        isHit = true;
        // Clip is 0 to 5. For women, 3 to 5 shift to 6 to 8, so sounds needs at least 9 entries:
        // men use 0 to 5, and women use 0 to 2 and 6 to 8.
        int clip = UnityEngine.Random.Range(0, 6);
        if (this.sex == "woman" && clip > 2)
        {
            clip += 3;
        }

        this.GetComponent<UnityEngine.AudioSource>().PlayOneShot(this.sounds[clip]);
        if (id == -1)
        {
            // The featured runner hands control to autoPlay and ends through starHit. An ordinary
            // runner is removed after 1.5 seconds, and its hit raises the score and hit count and
            // grants its item's reward.
            this.Invoke("starHit", 0.5f);
            playerSc.autoPlay = true;
        }
        else
        {
            this.Invoke("removeMan", 1.5f);
            guiSc.addPerc();
            playerSc.hitCount = playerSc.hitCount + 1;
            if (pupId == 0)
            {
                playerSc.rocket();
            }
            else
            {
                if (pupId == 1)
                {
                    playerSc.doHat();
                }
            }
        }
    }

    public virtual void resetMan(UnityEngine.Vector3 pos)
    {
        this.transform.position = pos;
        behind = false;
    }

    public virtual void starHit()
    {
        // This copy is not renamed, unlike those made in Start, showMissed and removeMan.
        playerSc.starMan = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.starPrefab[star], new UnityEngine.Vector3(0, 0, 0), UnityEngine.Quaternion.identity);
        this.StartCoroutine(playerSc.showCut(1));
        this.removeStar();
    }

    public virtual void removeStar()
    {
        // The camera is detached first so it is not destroyed along with man.
        starCam.transform.parent = null;
        setupSc.starOff();
        UnityEngine.Object.Destroy(shad);
        UnityEngine.Object.Destroy(man);
        UnityEngine.Object.Destroy(this.gameObject);
        setupSc.isStar = false;
        // Advancing starId makes the next featured runner use the next starPrefab entry, and Start
        // disables it once star exceeds playerSc.maxStars.
        setupSc.starId = setupSc.starId + 1;
        print("star removed");
    }

    /// <summary>
    /// Unlike removeStar, this leaves starId as it is and asks setup for a new featured runner.
    /// </summary>
    public virtual void killStar()
    {
        print("star killed");
        starCam.transform.parent = null;
        UnityEngine.Object.Destroy(shad);
        UnityEngine.Object.Destroy(man);
        UnityEngine.Object.Destroy(this.gameObject);
        setupSc.newStar();
    }

    public virtual void showMissed()
    {
        // An existing copy named after the prefab is reused; otherwise a new one is made for
        // cutscene 3.
        UnityEngine.GameObject starCopy = UnityEngine.GameObject.Find(this.starPrefab[star].name);
        if (starCopy == null)
        {
            playerSc.starMan = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.starPrefab[star], new UnityEngine.Vector3(0, 0, 0), UnityEngine.Quaternion.identity);
            playerSc.starMan.name = this.starPrefab[star].name;
        }

        this.StartCoroutine(playerSc.showCut(3));
    }

    public virtual void removeMan()
    {
        // The featured runner is never destroyed here; only while no cutscene runs (cutSceneId -1)
        // does it make sure a copy exists and show the search-back GUI.
        if (id == -1)
        {
            if (playerSc.cutSceneId == -1)
            {
                UnityEngine.GameObject starCopy = UnityEngine.GameObject.Find(this.starPrefab[star].name);
                if (starCopy == null)
                {
                    playerSc.starMan = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.starPrefab[star], new UnityEngine.Vector3(0, 0, 0), UnityEngine.Quaternion.identity);
                    playerSc.starMan.name = this.starPrefab[star].name;
                }

                guiSc.showSearchBack(true);
            }
        }
        else
        {
            UnityEngine.Object.Destroy(shad);
            UnityEngine.Object.Destroy(man);
            UnityEngine.Object.Destroy(this.gameObject);
        }
    }

    public virtual void runAnim()
    {
        man.GetComponent<UnityEngine.Animation>().CrossFade(this.sex + "_" + "run");
        jumping = false;
    }
} // class manScript
