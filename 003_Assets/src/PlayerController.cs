/*
 * Drives a 2D runner character through its Rigidbody2D: in the Play state each Update probes the
 * ground with raycasts, derives the jump flags, then runs the still-check, jumping, movement,
 * rotation, recovery, diving and animator steps in that order. Those steps mostly queue a velocity
 * delta and a force into two pending vectors, which FixedUpdate applies once and clears, and set
 * one-shot flags that ManageAnimatorParameters turns into Animator triggers at the end of the
 * frame. Collision and trigger callbacks come from child Collision2DHandler components hooked up
 * in Awake and switch the landing, tumbling, recovering and underwater states. A bad hit, or
 * standing still too long, starts a tumble; water contact turns it into recovery, which ends once
 * a second has passed and no platform is near.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class PlayerController : MonoBehaviour {

  /// <summary>
  /// Strength sent with OnPlayerCollidedWithObstacle broadcasts: Weak for island hits, Medium for
  /// platform, box and ramp hits and for bombs.
  /// </summary>
  public enum CollisionStrengh
  {
    Weak,
    Medium,
    Strong
  }
  /// <summary>
  /// Baseline forward speed; RemoveHeadStartSpeed restores minimunSpeed to it, and FixedUpdate
  /// keeps x velocity at no less than half of minimunSpeed, 2 at this value.
  /// </summary>
  public const float initialMinimunSpeed = 4f;
  /// <summary>
  /// Drag per second while faster than the minimum: ManageMovement queues -1.25 * deltaTime on x
  /// each frame, about -0.021 per frame at 60 fps.
  /// </summary>
  const float _speedReducingFactor = 1.25f; 
  /// <summary>
  /// A forced tumble needs strictly more than this many frames with unchanged x, so it fires on the
  /// 11th; also the repeat count of the bomb camera shake.
  /// </summary>
  const int MIN_FRAMES_TO_TUMBLE = 10;

  /// <summary>
  /// jumpInput is cleared by every GetJumpInput call, so one set yields at most one jump or roll
  /// start; longJumpInput is only read and stays set until changed from outside.
  /// </summary>
  public bool jumpInput;
  public bool longJumpInput;

  Animator _animator;
  Transform _groundCheck;
  Transform _rotationCheck;
  BoxCollider2D _waterCollider;
  CircleCollider2D _defaultCollider;
  SpriteRenderer _spriteRenderer;


  // PRIVATE
  Vector2 _jumpForce = new Vector2 (0f, 250f);
  /// <summary>
  /// Extra upward force per second while the long-jump input is held during a rise, for at most
  /// _jumpDampingTime; at 60 fps that is about 9.2 per frame, about 275 over the full 0.5 s.
  /// </summary>
  Vector2 _jumpDamping = new Vector2 (0f, 550f);
  float _jumpDampingTime = 0.5f;
  /// <summary>
  /// Counts only time spent holding while rising; reset by ResetJump, a double jump, a dive and the
  /// end of recovery.
  /// </summary>
  float _jumpTime;
  float _recoveryRadius = 0.5f;
  /// <summary>
  /// Grows only while below _minRecoveryTime, so it stops a little above one second, which is
  /// enough for the strict check in ManageRecovering.
  /// </summary>
  float _recoveryTimeControl;
  /// <summary>
  /// Lets each "stays on" surface audio event fire once per contact; cleared when the matching
  /// surface is left.
  /// </summary>
  bool _firedSurfaceCustomEvent;
  StoreTransform _initialPosition;

  /// <summary>
  /// One-shot flags set by gameplay steps and callbacks and consumed by ManageAnimatorParameters,
  /// which fires the matching trigger and clears the flag.
  /// </summary>
  bool _triggerJump;
  bool _triggerStartRoll;
  bool _triggerStopRoll;
  bool _triggerLand;
  bool _triggerHitLow;

  /// <summary>
  /// X positions from consecutive Update calls, compared in
  /// verifyIfPlayerIsStillBecauseOfABadChunk.
  /// </summary>
  float _lastX;
  float _currentX;

  /// <summary>
  /// Consecutive Play-state frames with exactly equal x, counted only while not tumbling.
  /// </summary>
  int _playerStillFrames;
  bool _isPlayerStillBecauseOfABadChunk;

  //Velocity added by others sources
  Vector2 _rigidbodyAddVelocity = Vector2.zero;
  /// <summary>
  /// Pending force, and the pending velocity delta before it, are summed by Update steps and
  /// callbacks and applied then zeroed in FixedUpdate, so several Update frames between two physics
  /// steps add up.
  /// </summary>
  Vector2 _rigidbodyAddForce = Vector2.zero;
  /// <summary>
  /// Gravity scales swapped by ManageDiving on entering and leaving water.
  /// </summary>
  float _defaultGravityScale = 2f;
  float _underwaterGravityScale = 1f;
  float _minRecoveryTime = 1f;

  //Properties
  public float minimunSpeed = initialMinimunSpeed;
  /// <summary>
  /// canJump and canDoubleJump are recomputed every Play-state Update; ManageJumping may clear
  /// canJump within the frame.
  /// </summary>
  public bool canJump { get; private set; }
  public bool canDoubleJump { get; private set; }
  public bool isJumping { get; private set; }
  public bool isDoubleJumping { get; private set; }
  public bool isRolling { get; private set; }
  public bool isUnderWater { get; private set; }
  public bool externalForceApplied { get; private set; }
  public bool isOnWater { get; private set; }
  public bool isOnPlatform { get; private set; }
  public bool isTumbling { get; private set; }
  public bool isRecovering { get; private set; }
  public bool isDead { get; private set; }
  public bool blockInput { get; private set; }
  /// <summary>
  /// X position of the last landing made while neither rolling nor tumbling.
  /// </summary>
  public float lastLandedPosition { get; private set; }


  /// <summary>
  /// Finds the sprite, probe points and both colliders by tag, and subscribes to every child
  /// Collision2DHandler, so hits on either collider reach this class with that collider passed as
  /// sender.
  /// </summary>
  void Awake()
  {
    blockInput = false;
    _animator = GameObject.FindGameObjectWithTag(Tags.Player_Sprite).GetComponent<Animator> ();
    _groundCheck = GameObject.FindGameObjectWithTag (Tags.GroundCheck).transform;
    _rotationCheck = GameObject.FindGameObjectWithTag (Tags.RotationCheck).transform;
    _defaultCollider = GameObject.FindGameObjectWithTag (Tags.Player_DefaultCollider).GetComponent<CircleCollider2D> ();
    _waterCollider = GameObject.FindGameObjectWithTag (Tags.Player_WaterCollider).GetComponent<BoxCollider2D> ();
    _spriteRenderer = _animator.gameObject.GetComponent<SpriteRenderer> ();
    Collision2DHandler[] collision2DHandlers = GetComponentsInChildren<Collision2DHandler>();
    // GetComponentsInChildren returns an empty array rather than null when nothing matches, so the
    // loop simply does not run.
    if (collision2DHandlers != null) {
      for (int i = 0; i < collision2DHandlers.Length; i++) {
        collision2DHandlers [i].OnCollisionEnter += OnCollisionEnter2DHandler;
        collision2DHandlers [i].OnCollisionStay += OnCollisionStay2DHandler;
        collision2DHandlers [i].OnCollisionExit += OnCollisionExit2DHandler;
        collision2DHandlers [i].OnTriggerEnter += OnTriggerEnter2DHandler;
        collision2DHandlers [i].OnTriggerStay += OnTriggerStay2DHandler;
        collision2DHandlers [i].OnTriggerExit += OnTriggerExit2DHandler;
      }
    }
    // Stores the start transform for RestartGame.
    _initialPosition = transform.SaveWorld ();
  }

  /// <summary>
  /// Blocks input, notifies this object and its children, clears pending animator triggers, plays
  /// idle, zeroes physics and both pending vectors, clears the jump flags and restores the start
  /// transform. isTumbling, isRecovering, isUnderWater and isDead keep their values.
  /// </summary>
  public void RestartGame()
  {
    blockInput = true;
    BroadcastMessage ("RestartGameUsingContinue");
    ResetAnimator ();
    _animator.Play ("woody_idle_default");
    rigidbody2D.velocity = Vector2.zero;
    rigidbody2D.angularVelocity = 0;
    _rigidbodyAddForce = Vector2.zero;
    _rigidbodyAddVelocity = Vector2.zero;
    canJump = false;
    canDoubleJump = false;
    isJumping = false;
    isDoubleJumping = false;
    isRolling = false;
    externalForceApplied = false;
    isOnWater = false;
    transform.LoadWorld(_initialPosition);
  }

  void Update()
  {
    if (!isRolling)
    {
      MasterAudio.FireCustomEvent("OnPlayerStopsSpinning");
    }
    // All gameplay steps run only in the Play state; outside it FixedUpdate holds the body still.
    if (GameManager.Instance.GameState == GameState.Play) {
      isOnWater = CheckIsOnWater();
      isOnPlatform = CheckIsOnPlatform();
      // Grounded means the ground ray hits water or a platform, and the player is not in a jump, a
      // double jump or under water.
      canJump = (isOnWater || isOnPlatform) && !isJumping && !isUnderWater && !isDoubleJumping;
      // && binds tighter than ||, so this reads !isDoubleJumping && ((isJumping && !isUnderWater)
      // || not grounded); walking off an edge without jumping also permits the second jump.
      canDoubleJump = !isDoubleJumping && (isJumping && !isUnderWater|| !isOnWater && !isOnPlatform);
      // Runs before ManageJumping so a forced tumble locks jump input in the same frame.
      verifyIfPlayerIsStillBecauseOfABadChunk();
      ManageJumping();
      // The argument is evaluated after ManageJumping, which clears canJump on a jump, so the
      // jump's queued y change is not overwritten by the speed enforcement.
      ManageMovement (canJump && !externalForceApplied);
      ManageRotation ();
      ManageRecovering ();
      ManageDiving ();
      ManageAnimatorParameters ();
    }
  }
  /// <summary>
  /// Forces a tumble when the player has been stuck in place, so the recovery path can move it on
  /// again.
  /// </summary>
  void verifyIfPlayerIsStillBecauseOfABadChunk() 
  {
    if (!isTumbling ) {
      _currentX = transform.position.x;
      // Exact float comparison: any change in x, however small, restarts the count.
      if (_currentX == _lastX) {
        _playerStillFrames++;
      } else {
        _playerStillFrames = 0;
      }
      _lastX = _currentX;
      _isPlayerStillBecauseOfABadChunk = (_playerStillFrames > MIN_FRAMES_TO_TUMBLE);
      if (_isPlayerStillBecauseOfABadChunk) {
        Debug.Log (
              "Tumbling because of a bad chunk (Player forced to be still)"
        );
        doTumbling ();
        // Restarts the count; no counting happens until the tumble has ended.
        _playerStillFrames = 0;
      }
    }
  }

  /// <summary>
  /// Applies the pending velocity delta and force once per physics step and clears them, then
  /// enforces the forward floor.
  /// </summary>
  void FixedUpdate()
  {
    if (GameManager.Instance.GameState == GameState.Play) {
      if (isDead) {
        rigidbody2D.velocity = Vector2.zero;
        return;
      }
      if (_rigidbodyAddVelocity != Vector2.zero) {
        rigidbody2D.velocity += _rigidbodyAddVelocity;
      }
      _rigidbodyAddVelocity = Vector2.zero;
      if (_rigidbodyAddForce != Vector2.zero) {
        rigidbody2D.AddForce (_rigidbodyAddForce);
      }
      _rigidbodyAddForce = Vector2.zero;
      //Never stop
      if (!isRecovering && !isTumbling) {
        // Floor at half the minimum speed, e.g. minimum 4 turns x 1.5 into 2; during the head
        // start it is 7. Skipped while recovering or tumbling so those states can slow the body.
        if (rigidbody2D.velocity.x <= minimunSpeed / 2f) {
          rigidbody2D.velocity = new Vector2(minimunSpeed / 2f, rigidbody2D.velocity.y);
        }
      }
    } else {
      // Outside the Play state the body is held still every physics step.
      rigidbody2D.velocity = Vector2.zero;
    }
  }

  /// <summary>
  /// isDead makes FixedUpdate zero the velocity and ManageMovement return early; the body becomes
  /// kinematic and the animator stops.
  /// </summary>
  public void StopPlayer() 
  {
    isDead = true;
    rigidbody2D.isKinematic = true;
    _animator.enabled = false;
  }


  /// <summary>
  /// Scales the force by deltaTime and queues it; externalForceApplied then suppresses ground speed
  /// enforcement and drag until ResetJump or the end of recovery clears it.
  /// </summary>
  void AddExternalForce(Vector2 force)
  {
    _rigidbodyAddForce += force * Time.deltaTime;
    externalForceApplied = true;
    MasterAudio.FireCustomEvent("OnCommentatorIncentive");
  }

  /// <summary>
  /// Sets the body velocity straight to (14, 0), dropping any vertical speed, and restores the
  /// baseline minimum after 5 seconds through Invoke.
  /// </summary>
  void BeginHeadStartSpeed()
  {
    minimunSpeed = 14f;
    rigidbody2D.velocity = Vector2.right * minimunSpeed;
    Invoke ("RemoveHeadStartSpeed", 5f);
  }

  void RemoveHeadStartSpeed()
  {
    minimunSpeed = initialMinimunSpeed;
  }

  /// <summary>
  /// Runs last in Update, so flags set by earlier steps and by the physics callbacks of this frame
  /// reach the Animator now; each trigger fires once.
  /// </summary>
  void ManageAnimatorParameters()
  {
    _animator.SetFloat ("VelocityY", rigidbody2D.velocity.y);
    if (_triggerJump) {
      _animator.SetTrigger ("Jump");
      _triggerJump = false;
    }
    if (_triggerStartRoll) {
      _animator.SetTrigger ("StartRoll");
      _triggerStartRoll = false;
    }
    if (_triggerStopRoll) {
      _animator.SetTrigger ("StopRoll");
      _triggerStopRoll = false;
    }
    if (_triggerLand) {
      _animator.SetTrigger ("Land");
      _triggerLand = false;
    }
    if (_triggerHitLow) {
      _animator.SetTrigger ("HitLow");
      _triggerHitLow = false;
    }
  }

  /// <summary>
  /// Enforces the minimum speed when grounded, bleeds off excess speed otherwise, and pins x while
  /// recovering.
  /// </summary>
  void ManageMovement(bool applyVelocityX)
  {
    if (isTumbling || isDead) {
      return;
    }
    //Wants to apply a velocity.X but has a speed small than the minimun
    if (applyVelocityX && rigidbody2D.velocity.x <= minimunSpeed && !isRecovering) {
      // Target velocity follows the slope: on a 16 degree incline with minimum 4, right is about
      // (0.96, 0.28), giving roughly (3.84, 1.10).
      Vector2 velocity = (Vector2)transform.right;
      velocity.x *= minimunSpeed;
      velocity.y *= minimunSpeed;
      // Assigns rather than adds, so after FixedUpdate the velocity equals the target exactly,
      // replacing any delta queued earlier this frame.
      _rigidbodyAddVelocity = velocity - rigidbody2D.velocity;
    } else {
      //Has velocity bigger than its minimun
      if (!externalForceApplied) {
        if (rigidbody2D.velocity.x > minimunSpeed) {
          // Only when no external force is active, so pushes from outside are not dragged back
          // down.
          _rigidbodyAddVelocity.x -= _speedReducingFactor * Time.deltaTime;
        }
      }
    }
    // Written straight to the body: x becomes 0.75 of the minimum, 3 at default.
    if (isRecovering) {
      Vector2 recoverVelocity = rigidbody2D.velocity;
      recoverVelocity.x = minimunSpeed * 0.75f;
      rigidbody2D.velocity = recoverVelocity;
    }
  }

  /// <summary>
  /// Handles the ground jump, the held long jump, roll start with its optional second jump, and
  /// roll stop.
  /// </summary>
  void ManageJumping()
  {
    //Input locked
    if ((blockInput || isTumbling) || GUILayerManager.IsSpriteButtonPressed) {
      // No jump input while blocked, tumbling, or while a GUI sprite button is pressed.
      return;
    }
    //Land in jump input box
    if (!isJumping && canDoubleJump) {
      // Airborne without a jump flag, as after leaving an edge, counts as jumping so long-jump
      // lift and landing logic apply.
      isJumping = true;
      _animator.ResetTrigger ("Land");
    }
    //Jump on ground
    if (canJump && GetJumpInput()) {
      // Cancels current vertical speed through the pending delta, then queues the jump force.
      // Because of short-circuiting, GetJumpInput is read only when canJump is true, and the
      // return keeps the same press from also starting a roll.
      _rigidbodyAddVelocity.y += -rigidbody2D.velocity.y;
      _rigidbodyAddForce += _jumpForce;
      isJumping = true;
      canJump = false;
      _triggerJump = true;
      BroadcastMessage("OnPlayerJump");
      return;
    //Long jump
    }else if(isJumping || isDoubleJumping){
      // Lift is added only while rising and during the first _jumpDampingTime seconds of held
      // rise.
      if (GetLongJumpInput()) {
        if (rigidbody2D.velocity.y > 0) {
          if (_jumpTime < _jumpDampingTime) {
            _rigidbodyAddForce += _jumpDamping * Time.deltaTime;
          }
          _jumpTime += Time.deltaTime;
        }
      }
    }
    //Start rolling
    if (GetStartRollInput () && !isUnderWater) {
      //First jump without confirming a jump on ground
      if (canDoubleJump) {
        // The second jump gives the same impulse as the ground jump and resets the lift timer so
        // holding extends it again.
        _rigidbodyAddVelocity.y += -rigidbody2D.velocity.y;
        _rigidbodyAddForce += _jumpForce;
        isDoubleJumping = true;
        _jumpTime = 0;
      }
      // Only an airborne player starts rolling; the return skips the stop check and the clip check
      // this frame.
      if (isJumping || isDoubleJumping) {
        _triggerStartRoll = true;
        isRolling = true;
        EventTracker.Instance.SetEvent("SpinStarted", 1f);
      }
      return;
    } else if(isRolling && !isUnderWater && GetStopRollInput()){ //Stop rolling
      // Rolling stops as soon as the hold input is released.
      _triggerStopRoll = true;
      isRolling = false;
    }
    //Play roll key frames animation
    bool canPlayTriggerStartRoll = _animator.GetCurrentAnimatorStateInfo (0).nameHash != Animator.StringToHash ("Base.woody_roll_start_default") &&  _animator.GetCurrentAnimatorStateInfo (0).nameHash != Animator.StringToHash ("Base.woody_rolling_default");
    // Compares the layer 0 state hash with both roll states and plays the roll start clip if the
    // player is rolling in neither of them.
    if (isRolling && canPlayTriggerStartRoll) {
      _animator.Play ("woody_roll_start_default");
    }
  }

  /// <summary>
  /// Aligns the body to the surface under it, or eases it back upright in the air; while tumbling
  /// it stays upright.
  /// </summary>
  void ManageRotation()
  {
    // A trigger default collider is set only by doTumbling and cleared by recovery, so this marks
    // the tumble.
    if (_defaultCollider.isTrigger) {
      rigidbody2D.rotation = 0;
      return;
    }
    int collisionLayers = SelveFenUtils.LayerMaskFromLayerName(Layers.Platforms_Default) | SelveFenUtils.LayerMaskFromLayerName(Layers.Platforms_WoodenBox) | SelveFenUtils.LayerMaskFromLayerName(Layers.Water);
    RaycastHit2D slopeRayCastHit2D = SelveFenUtils.CastRayAgainstLayer(collisionLayers, true, transform.position, _rotationCheck.position);
    if (slopeRayCastHit2D) {
      // Turns the hit normal into a z angle, e.g. normal (-0.5, 0.866) gives 30 degrees.
      Quaternion rotation = Quaternion.FromToRotation (Vector3.up, slopeRayCastHit2D.normal);
      rigidbody2D.rotation = Quaternion.Euler(0, 0, rotation.eulerAngles.z).eulerAngles.z;
    } else {
      Quaternion rotation = Quaternion.FromToRotation(transform.up, Vector3.up);
      if (!Mathf.Approximately (rigidbody2D.rotation,0f)) {
        float lerpfEulerAngles = Quaternion.Lerp (transform.rotation, Quaternion.Euler (new Vector3 (0, 0, rotation.eulerAngles.z)), Time.deltaTime).eulerAngles.z;
        // Lerp with t = deltaTime eases toward upright, and results are kept within 20 degrees of
        // it: 45 becomes 20, 300 becomes 340, while 10 or 350 pass unchanged.
        if (lerpfEulerAngles > 20 && lerpfEulerAngles < 340) {
          if (lerpfEulerAngles <= 160) {
              lerpfEulerAngles = 20;
          } else {
            lerpfEulerAngles = 340;
          }
        }
        rigidbody2D.rotation = lerpfEulerAngles;
      }else {
        rigidbody2D.rotation = 0;
      }
    }
  }

  /// <summary>
  /// Ends recovery once more than _minRecoveryTime has passed and no platform or wooden box
  /// collider lies within _recoveryRadius, then clears every jump and tumble flag and makes the
  /// default collider solid again.
  /// </summary>
  void ManageRecovering()
  {
    if (!isRecovering) {
      return;
    }
    if (_recoveryTimeControl < _minRecoveryTime) {
      _recoveryTimeControl += Time.deltaTime;
    }
    // Overlap test at the player's position; only the layers of the colliders found matter.
    Collider2D[] obstaclesToAvoid = Physics2D.OverlapCircleAll(transform.position, _recoveryRadius);
    bool dontHaveBoxCollider = true;
    for (int i = 0; i < obstaclesToAvoid.Length; i++) {
      if ( obstaclesToAvoid[i].gameObject.layer == LayerMask.NameToLayer(Layers.Platforms_Default) || obstaclesToAvoid[i].gameObject.layer == LayerMask.NameToLayer(Layers.Platforms_WoodenBox)) {
        dontHaveBoxCollider = false;
      }
    }
    if (dontHaveBoxCollider && _recoveryTimeControl > _minRecoveryTime ) {
      ResetAnimator ();
      _jumpTime = 0;
      isTumbling = false;
      isJumping = false;
      isDoubleJumping = false;
      externalForceApplied = false;
      isRecovering = false;
      _defaultCollider.isTrigger = false;
    }
  }
  /// <summary>
  /// Water uses gravity scale 1 and air uses 2; each is assigned only when it differs.
  /// </summary>
  void ManageDiving()
  {
    if (!isUnderWater ) {
      if (rigidbody2D.gravityScale != _defaultGravityScale) {
        rigidbody2D.gravityScale = _defaultGravityScale;
      }
      // Above water the water collider is a trigger only while rolling normally, so a rolling
      // player enters water through the trigger callbacks and dives, while any other player
      // collides with it as a surface.
      if (!isTumbling && !isRecovering && isRolling) {
        _waterCollider.isTrigger = true;
      }else{
        _waterCollider.isTrigger = false;
      }
    }else if(isUnderWater){
      if (rigidbody2D.gravityScale != _underwaterGravityScale) {
        rigidbody2D.gravityScale = _underwaterGravityScale;
      }
      _waterCollider.isTrigger = true;
    }
  }


  //Input
  bool GetJumpInput()
  {
    // Reads and clears jumpInput, so each call consumes a pending external press; a mouse press or
    // Space press this frame also counts.
    bool jumpInputReadyForUse = jumpInput;
    jumpInput = false;
    return GameInput.GetMouseButtonDown(0) || Input.GetKeyDown (KeyCode.Space) || jumpInputReadyForUse;
  }
  bool GetLongJumpInput()
  {
    // Held input: mouse button, Space, or the external flag.
    return GameInput.GetMouseButton(0) || Input.GetKey (KeyCode.Space) || longJumpInput;
  }
  /// <summary>
  /// Starting a roll is the same press as jumping and consumes jumpInput the same way.
  /// </summary>
  bool GetStartRollInput()
  {
    return GetJumpInput();
  }
  /// <summary>
  /// Stopping a roll happens when the hold input is absent.
  /// </summary>
  bool GetStopRollInput()
  {
    return !GetLongJumpInput();
  }

  /// <summary>
  /// Clears every pending trigger so none fires late after a state change.
  /// </summary>
  void ResetAnimator()
  {
    _animator.ResetTrigger ("StartRoll");
    _animator.ResetTrigger ("StopRoll");
    _animator.ResetTrigger ("Jump");
    _animator.ResetTrigger ("HitLow");
    _animator.ResetTrigger ("Land");
  }
  /// <summary>
  /// Shakes the camera by a small offset with 10 ping-pong repeats of 0.02 s on estimated time,
  /// asks the GameManager for a bomb game over and reports a Medium hit.
  /// </summary>
  void OnPlayerCollidedWithBomb()
  {
    GameObject cameraGO = Camera.main.gameObject;
    Vector3 cameraPosition = cameraGO.transform.position;
    cameraPosition.x += 0.05f;
    cameraPosition.y += 0.025f;
    LeanTween.moveLocal(cameraGO, cameraPosition, 0.02f).setRepeat(MIN_FRAMES_TO_TUMBLE).setLoopType(LeanTweenType.pingPong).setUseEstimatedTime(true);
    GameManager.Instance.SendMessage("GameOverWithDeathByBomb");
    BroadcastMessage("OnPlayerCollidedWithObstacle",PlayerController.CollisionStrengh.Medium,SendMessageOptions.DontRequireReceiver);
  }

  /// <summary>
  /// Queues HitLow, cancels a pending landing and rolling, and notifies the parents.
  /// </summary>
  void doTumbling()
  {
    _triggerHitLow = true;
    _triggerLand = false;
    if (_animator.GetBool ("Land")) {
      _animator.ResetTrigger ("Land");
    }
    // Queues the negative of the current velocity, so the next FixedUpdate brings the body to
    // rest; the forward floor is off while tumbling.
    _rigidbodyAddVelocity -= rigidbody2D.velocity;
    isTumbling = true;
    // The trigger collider lets the player pass through obstacles and tells ManageRotation to hold
    // it upright.
    _defaultCollider.isTrigger = true;
    _triggerStopRoll = true;
    isRolling = false;
    SendMessageUpwards("OnPlayerStumbling");
    // Stops playing surface sounds except those whose clip name contains Water.
    MasterAudio.AudioGroupInfo audioGroupInfo = MasterAudio.GetGroupInfo("sfx_surfaces");
    for (int i = 0; i < audioGroupInfo._sources.Count; i++) {
      if (audioGroupInfo._sources[i].source.isPlaying && !audioGroupInfo._sources[i].source.clip.name.Contains("Water")) {
        audioGroupInfo._sources[i].source.Stop(); 
      }
    }
  }

  /// <summary>
  /// Handles landings, water contact during a tumble, tumble-causing hits, and landing sounds, in
  /// that order.
  /// </summary>
  void OnCollisionEnter2DHandler(Collision2D collision, Collider2D sender)
  {
    int collisionLayers = SelveFenUtils.LayerMaskFromLayerName(Layers.Platforms_Default) | SelveFenUtils.LayerMaskFromLayerName(Layers.Platforms_WoodenBox);
    SelveFenUtils.CollisionDirection direction = SelveFenUtils.CheckCollisionDirectionWithCircle(collisionLayers, true, _defaultCollider, transform, false);
    // GetBool on a trigger parameter reports whether the Jump trigger is still pending, i.e. a
    // jump began this frame and the contact is not a landing.
    bool hasJumpToHearAnimation = _animator.GetBool("Jump");

    if (collision.collider.CompareTag (Tags.Water)
              || collision.collider.CompareTag (Tags.Obstacle_Platform)
              || collision.collider.CompareTag (Tags.Obstacle_Box_Iron)
              || collision.collider.CompareTag (Tags.Obstacle_Ramp)
              || collision.collider.CompareTag (Tags.Obstacle_Box_Wood)) {
      if (!isTumbling && !hasJumpToHearAnimation) {
        ResetJump ();
        _triggerLand = true;
        if (isRolling) {
          // Touching down while still rolling is reported as a bad touchdown instead of a landing.
          BroadcastMessage("OnBadTouchdown",this, SendMessageOptions.DontRequireReceiver);
          SendMessageUpwards("OnBadTouchdown");
        } else {
          if(collision.collider.CompareTag(Tags.Obstacle_Platform)){
            EventTracker.Instance.ActivateEvent("LandedOnPlatform");
          }else{
            EventTracker.Instance.ActivateEvent("LandedOutsidePlatform");
          }
          lastLandedPosition = transform.position.x;
        }
      }
    }
    //Collided with water as solid thing and is tumbling
    if ((isTumbling) && collision.collider.CompareTag (Tags.Water)) {
      // A tumbling player hitting water starts recovery with the timer at zero.
      ResetJump ();
      isRecovering = true;
      _recoveryTimeControl = 0f;
      isTumbling = false;
      _triggerLand = true;
    }
    // A tumble follows any island hit, a side hit on a platform or iron box, or a rolling hit on a
    // ramp, platform or iron box.
    bool iCollidedOnAPlatformOrIronBoxLateraly = SelveFenUtils.CheckDirectionFlag (direction, SelveFenUtils.CollisionDirection.FromLeft) || SelveFenUtils.CheckDirectionFlag (direction, SelveFenUtils.CollisionDirection.FromRight);
    bool collidedWithPlatformOnHisSides =  iCollidedOnAPlatformOrIronBoxLateraly && (collision.collider.CompareTag (Tags.Obstacle_Platform) || collision.collider.CompareTag (Tags.Obstacle_Box_Iron));
    bool rollingAndCollidedWithPlatform =  isRolling &&
      (collision.collider.CompareTag (Tags.Obstacle_Ramp) ||
      collision.collider.CompareTag (Tags.Obstacle_Platform) ||
      collision.collider.CompareTag (Tags.Obstacle_Box_Iron));
    bool collidedWithIsland = (collision.collider.CompareTag (Tags.Obstacle_Island));
    if (!isTumbling) {
      if( collidedWithIsland 
                || collidedWithPlatformOnHisSides
                || rollingAndCollidedWithPlatform){
      doTumbling ();

        //play normal sound
        if (collision.collider.CompareTag(Tags.Obstacle_Island)) {
          MasterAudio.FireCustomEvent("OnCommentatorCollision");
          BroadcastMessage("OnPlayerCollidedWithObstacle",PlayerController.CollisionStrengh.Weak,SendMessageOptions.DontRequireReceiver);
        }
        else if (collision.collider.CompareTag(Tags.Obstacle_Platform) ||
                   collision.collider.CompareTag(Tags.Obstacle_Box_Iron) ||
                   collision.collider.CompareTag(Tags.Obstacle_Ramp) ||
                   collision.collider.CompareTag(Tags.Obstacle_Box_Wood)) {
          //if its a tree send a message upwards
          if (collision.collider.name.Contains("island_default_trees")) {
            
            // Trees are identified by a substring of the collider's object name.
            SendMessageUpwards("OnPlayerCollidedWithTree",collision.collider.gameObject,SendMessageOptions.DontRequireReceiver);
          }

          //some bad sounds mate
          MasterAudio.FireCustomEvent("OnCommentatorCollision");
          BroadcastMessage("OnPlayerCollidedWithObstacle",PlayerController.CollisionStrengh.Medium,SendMessageOptions.DontRequireReceiver);
        }
      }
    }

    //some topics about sounds

    bool _isIdle = _animator.GetCurrentAnimatorStateInfo (0).nameHash == Animator.StringToHash ("Base.woody_idle_default");
    // The water collider touching water gives the water landing sound; otherwise the default
    // collider touching wood-like or metal surfaces gives those sounds, while idle only during a
    // tumble.
    if (!isRolling && !_isIdle && sender.CompareTag (Tags.Player_WaterCollider)) {
      if(collision.collider.CompareTag(Tags.Water)) {
        MasterAudio.FireCustomEvent("OnPlayerLandsOnWater");
      }
    }else if (!isRolling) {
      if(!_isIdle || isTumbling){
        if(sender.CompareTag (Tags.Player_DefaultCollider)){
          if(collision.collider.CompareTag(Tags.Obstacle_Ramp) || collision.collider.CompareTag(Tags.Obstacle_Platform) || collision.collider.CompareTag(Tags.Obstacle_Box_Wood)) {
            MasterAudio.FireCustomEvent("OnPlayerLandsOnWood");
          } else if (collision.collider.CompareTag(Tags.Obstacle_Box_Iron)) {
            MasterAudio.FireCustomEvent("OnPlayerLandsOnMetal");
          }
        }
      }
    }
  }

  /// <summary>
  /// Water contact also turns a tumble into recovery, as in the enter handler, and fires each
  /// surface sound once per contact.
  /// </summary>
  void OnCollisionStay2DHandler(Collision2D collision, Collider2D sender)
  {
    if (collision.collider.CompareTag (Tags.Water)) {
      if(isTumbling) {
        isRecovering = true;
        _recoveryTimeControl = 0f;
        isTumbling = false;
        _triggerLand = true;
      }
      // Water-stay is reported to the parent's hierarchy only while the idle or landing clip is
      // playing.
      if(_animator.GetCurrentAnimatorStateInfo (0).nameHash == Animator.StringToHash ("Base.woody_idle_default")  || _animator.GetCurrentAnimatorStateInfo (0).nameHash == Animator.StringToHash ("Base.woody_jump_land_default")){
        transform.parent.BroadcastMessage("OnPlayerStayedOnWater", SendMessageOptions.DontRequireReceiver);
      }
      if (!_firedSurfaceCustomEvent) {
        MasterAudio.FireCustomEvent("OnPlayerStaysOnWater");
        _firedSurfaceCustomEvent = true;
      }
    }else {
      if(collision.collider.CompareTag(Tags.Obstacle_Platform) || collision.collider.CompareTag(Tags.Obstacle_Ramp) || collision.collider.CompareTag(Tags.Obstacle_Box_Wood)){
        if (!_firedSurfaceCustomEvent) {
          MasterAudio.FireCustomEvent("OnPlayerStaysOnWood");
          _firedSurfaceCustomEvent = true;
        }
      } else if(collision.collider.CompareTag(Tags.Obstacle_Box_Iron)){
        if (!_firedSurfaceCustomEvent) {
          MasterAudio.FireCustomEvent("OnPlayerStaysOnMetal");
          _firedSurfaceCustomEvent = true;
        }
      }
    }

    // On solid ground a pending StopRoll is dropped, and a grounded player still in the descend
    // clip is snapped to idle.
    if (collision.collider.CompareTag (Tags.Water) || collision.collider.CompareTag (Tags.Obstacle_Platform) || collision.collider.CompareTag (Tags.Obstacle_Box_Iron)) {
      if(_animator.GetBool ("StopRoll")){
        _animator.ResetTrigger ("StopRoll");
      }
      if (canJump) {
        if(_animator.GetCurrentAnimatorStateInfo (0).nameHash == Animator.StringToHash ("Base.woody_jump_descend_default")){
          _animator.Play ("woody_idle_default");
        }
      }
    }
  }

  /// <summary>
  /// Clears a pending landing and re-arms the surface sound for the next contact.
  /// </summary>
  void OnCollisionExit2DHandler(Collision2D collision, Collider2D sender)
  {
    if (_animator.GetBool ("Land")) {
      _animator.ResetTrigger ("Land");
    }
    // Water is left through the water collider and wood-like surfaces through the default
    // collider; a jump sound plays only when isJumping is set.
    if (collision.collider.CompareTag (Tags.Water) && sender.CompareTag(Tags.Player_WaterCollider)) {
      BroadcastMessage("OnPlayerLeftWater", SendMessageOptions.DontRequireReceiver);
      if (isJumping) {
        MasterAudio.FireCustomEvent("OnPlayerJumpFromWater");
      }
      MasterAudio.FireCustomEvent("OnPlayerLeavesSurface");
      _firedSurfaceCustomEvent = false;
    }else if (collision.collider.CompareTag(Tags.Obstacle_Ramp) || collision.collider.CompareTag(Tags.Obstacle_Platform) || collision.collider.CompareTag(Tags.Obstacle_Box_Iron) || collision.collider.CompareTag(Tags.Obstacle_Box_Wood)) {
      if(sender.CompareTag(Tags.Player_DefaultCollider)){
        if (isJumping) {
          MasterAudio.FireCustomEvent("OnPlayerJumpFromWood");
        }
        MasterAudio.FireCustomEvent("OnPlayerLeavesSurface");
        _firedSurfaceCustomEvent = false;
      }
    }
  }

  /// <summary>
  /// Entering the water trigger starts a dive: fixed sink speed, lowpass on the main camera, and
  /// all jump state cleared so the jump can be used again later.
  /// </summary>
  void OnTriggerEnter2DHandler(Collider2D other, Collider2D sender)
  {
    if (other.CompareTag (Tags.Water)) {
      Vector3 velocity = rigidbody2D.velocity;
      // Vertical speed is set to -4 whatever it was before.
      velocity.y = -4;
      rigidbody2D.velocity = velocity;
      isUnderWater = true;
      MasterAudio.FireCustomEvent("OnWoodyDiveStart");

        Camera.main.SendMessage ("OnActivateLowpassFilter", true);

        transform.parent.BroadcastMessage("OnPlayerDiveStart");

      ResetAnimator();
      isJumping = false;
      isDoubleJumping = false;
      _jumpTime = 0;

    }
  }

  /// <summary>
  /// While under water, holding the input pushes the player down faster once it sinks faster than 1
  /// unit per second, at 550 / 1.5, about 367 per second.
  /// </summary>
  void OnTriggerStay2DHandler(Collider2D other, Collider2D sender)
  {
    if (other.CompareTag (Tags.Water)) {
      BroadcastMessage("OnPlayerStayedUnderWater", SendMessageOptions.DontRequireReceiver);
      if (GetLongJumpInput()) {
        if (rigidbody2D.velocity.y < -1f) {
          _rigidbodyAddForce -= (_jumpDamping / 1.5f) * Time.deltaTime;
        }
      }
    }
  }

  void OnTriggerExit2DHandler(Collider2D other, Collider2D sender)
  {
    if (other.CompareTag (Tags.Water)) {
      Vector3 velocity = rigidbody2D.velocity;
      // Exit speed is kept between 5 and 7: 2 becomes 5, 9 becomes 7; pending changes are
      // discarded so nothing queued under water adds to it.
      velocity.y = Mathf.Clamp (velocity.y, 5 , 7);
      rigidbody2D.velocity = velocity;
      _rigidbodyAddVelocity = Vector2.zero;
      _rigidbodyAddForce = Vector2.zero;
      isUnderWater = false;
      if (_waterCollider.isTrigger) {
        _waterCollider.isTrigger = false;
      }
      MasterAudio.FireCustomEvent("OnWoodyDiveEnd");

      Camera.main.SendMessage ("OnActivateLowpassFilter", false);
      transform.parent.BroadcastMessage("OnPlayerDiveEnd");

      // Leaving water counts as a jump: canJump stays false until landing, and the cleared
      // isDoubleJumping allows one more jump.
      isJumping = true;
    }
  }

  /// <summary>
  /// Clears the jump state on landing unless a jump input comes in this frame, which keeps the
  /// player in the air state; the check consumes jumpInput.
  /// </summary>
  void ResetJump() 
  {
    if (GetJumpInput()) {
      return;
    }
    ResetAnimator ();
    isJumping = false;
    isDoubleJumping = false;
    externalForceApplied = false;
    _jumpTime = 0;
  }


  /// <summary>
  /// The same grounded test Update uses, without the jump-state conditions.
  /// </summary>
  bool CheckCanJump() 
  {
    bool hit = CheckIsOnWater() || CheckIsOnPlatform();
    return hit;
  }

  /// <summary>
  /// Ray from the player to the ground probe on the platform layers; true when any collider is hit.
  /// </summary>
  bool CheckIsOnPlatform()
  {
    int collisionLayers = SelveFenUtils.LayerMaskFromLayerName(Layers.Platforms_Default) | SelveFenUtils.LayerMaskFromLayerName(Layers.Platforms_WoodenBox);
    RaycastHit2D hitCast = SelveFenUtils.CastRayAgainstLayer(collisionLayers, true, transform.position, _groundCheck.position);
    if (hitCast.collider != null) {
      return true;
    }
    return false;
  }

  /// <summary>
  /// The same ray as CheckIsOnPlatform, against the water layer only.
  /// </summary>
  bool CheckIsOnWater()
  {
    int collisionLayers = SelveFenUtils.LayerMaskFromLayerName(Layers.Water);
    RaycastHit2D hitCast = SelveFenUtils.CastRayAgainstLayer(collisionLayers, true, transform.position, _groundCheck.position);
    if (hitCast.collider != null) {
      return true;
    }
    return false;
  }

  /// <summary>
  /// blockInput is read by ManageJumping; RestartGame also sets it.
  /// </summary>
  void BlockPlayerInput()
  {
    blockInput = true;
  }
  void EnablePlayerInput()
  {
    blockInput = false;
  }
}
