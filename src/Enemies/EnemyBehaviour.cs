/*
 * Drives one enemy in a Unity scene. It chooses a target (house, vegetable, force field,
 * scarecrow, plant or player), steers a NavMeshAgent to a point around it, and runs attack, stun,
 * scare, taunt and knockback timing through coroutines and Invoke. Every state change goes through
 * SetCurrentState, which raises OnEnemyStateChanged; OnStateChange then toggles the rigidbody, the
 * agent and the attack coroutine. Enemy (enemyInstance) holds the configuration and hit points,
 * and its flags pick the branch taken in Start, Move, DoAttack and Die. Bosses are set up in
 * InitializeBosses and moved each frame by the boss switch in Move. Damage arrives through
 * OnTriggerEnter or TakeDamage and ends in Die, which records unlocks, spawns follow-up mobs,
 * notifies GameController and destroys the object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Attacks;
using Database;
using Database.Scripts;
using MyBox;
using Player;
using UnityEngine;
using UnityEngine.AI;
using Random = UnityEngine.Random;
namespace Enemies
{
	public class EnemyBehaviour : MonoBehaviour
	{
		//---------------------------------------------------------------
		// Public Variables
		public delegate void EnemyStateHandler(EnemyState enemyState);

		/// <summary>
		/// Source of configuration (enemyInformation), hit points, sprites and HUD objects. Almost
		/// every method reads enemyInstance.enemyInformation without a null check, so both must be
		/// assigned before Update first runs.
		/// </summary>
		public Enemy                enemyInstance;
		/// <summary>
		/// Object currently being approached or attacked. When it is null, Update faces the sprite
		/// toward the agent's destination instead, and DoAttack calls GetANewTarget.
		/// </summary>
		public GameObject           target;
		/// <summary>
		/// Off-screen indicators created for this enemy. Die and PoofEnemy destroy them so none
		/// outlive the enemy.
		/// </summary>
		public List<EnemyIndicator> enemyIndicator;
		/// <summary>
		/// Camp that spawned this enemy, if any. It is told about a kill (Die) or a timeout
		/// (CampEnemyDisappear).
		/// </summary>
		public EnemyCamp            enemyCamp;

		/// <summary>
		/// Ring shown under the enemy while the main player has it locked. SetThisEnemyAsTarget and
		/// RemoveThisEnemyAsTarget switch it and coopTargetCircle, and at most one of the two is
		/// on.
		/// </summary>
		public GameObject playerTargetCircle;
		public GameObject coopTargetCircle;

		/// <summary>
		/// Player controller that currently has this enemy locked. Die passes it to
		/// RemoveThisEnemyAsTarget so the lock is released when the enemy is destroyed.
		/// </summary>
		public PlayerController playerControllerTargetLocked;

		//---------------------------------------------------------------
		// Private Variables
		private EnemyState _currentState;
		/// <summary>
		/// Cached copy of the global game state, kept current by OnGameStateChanged. Update does
		/// nothing while it is Pause.
		/// </summary>
		private GameState  _gameState;

		/// <summary>
		/// NavMesh point on a ring around the target where the enemy stops and starts attacking.
		/// SetPositionToAttack writes it and sends the agent there.
		/// </summary>
		private Vector3 _targetPositionToStartAttacking;

		/// <summary>
		/// True for the one second after GetKnockedBack. Move returns early while it is set, so the
		/// agent does not fight the physics push.
		/// </summary>
		private bool    _gettingKnockedBack;
		private Rigidbody _rigidbody;
		/// <summary>
		/// Animator whose bool parameters drive every animation. Several bools act as one-shot
		/// triggers and are reset after a short delay.
		/// </summary>
		public  Animator  _Animator;
		private SpriteRenderer _SpriteRenderer;

		/// <summary>
		/// Handle to the running DoAttack loop. Each non-attacking state in OnStateChange stops and
		/// clears it, so only one attack loop runs at a time.
		/// </summary>
		private Coroutine _attackingCoroutine;
		/// <summary>
		/// Non-null while SandrhinoGetNextPosition is planning a dash. Move starts a new plan only
		/// when it is null, and the coroutine clears it when it finishes.
		/// </summary>
		private Coroutine _sandrhinoMoving;
		/// <summary>
		/// While false, RotateSprite leaves Sandrhino's facing alone, so the facing chosen during
		/// dash planning holds until the dash starts.
		/// </summary>
		public  bool      _sandrhinoIsDashing;

		/// <summary>
		/// Target-kind flags. GetANewTarget and the taunt methods set them, and PerformAttack
		/// copies them into each EnemyAttack. Force field and scarecrow are never true together,
		/// because every assignment sets at least one of them false.
		/// </summary>
		private bool _targetIsHouse;
		private bool _targetIsForceField;
		private bool _targetIsScarecrow;

		/// <summary>
		/// A camp enemy stays idle until first seen on screen. Update then sets this flag and the
		/// enemy starts wandering, and it stays set for the enemy's lifetime.
		/// </summary>
		private bool _campMobIsRunning;

		/// <summary>
		/// Makes slow goo reduce agent speed only once: the first goo hit divides speed by 1.5, and
		/// later goo hits skip the division.
		/// </summary>
		private bool _withSlowGoo;

		// El Capi
		private bool _canStartRotating = false;

		//---------------------------------------------------------------
		// Nav Mesh
		private float  _navMeshAgentOriginalSpeed;
		/// <summary>
		/// Agent that moves the enemy. El Capitan is the exception: its agent is disabled and it is
		/// moved by transform in ElCapitanOrbit.
		/// </summary>
		private NavMeshAgent    _navMeshAgent;

		//Skully
		private List<Transform> _bossPathPoints;
		/// <summary>
		/// Index of Skully's next waypoint in _bossPathPoints. It wraps to zero after the last
		/// point.
		/// </summary>
		private int             _bossDestinationPoint;

		/// <summary>
		/// Set when hit points reach zero (TakeDamage) or when the enemy poofs. Damage, the scare
		/// coroutine and the boss spawn loops all check it.
		/// </summary>
		private bool _dead;

		// Hogrider
		public HogriderState _hogriderState;
		/// <summary>
		/// 0 while the Hogrider fights as rider; 1 after CallHog swaps to the hog. Die unlocks the
		/// kill only in mode 1. Hunting Grounds minions reuse the field to allow one extra life.
		/// </summary>
		public int           _hogriderMode;
		/// <summary>
		/// Counts rider dashes in the current cycle. The third dash calls minions, and arrival
		/// after it resets the count to zero.
		/// </summary>
		private int          _hogDashingNumber = 0;

		// Dracula
		private DraculaPhase       _draculaPhase;
		/// <summary>
		/// Dracula's visible form. TakeDamage ignores hits while it is Silhouette or BatCircle, and
		/// DraculaOrbit stops during BatCircle.
		/// </summary>
		public  DraculaState       _draculaState;
		/// <summary>
		/// Next health threshold Dracula has yet to cross (First through Fourth). Advancing it
		/// makes each bat-circle threshold fire only once.
		/// </summary>
		private DraculaHealthState _draculaHealthState;
		/// <summary>
		/// Coroutine handles for Dracula's repeating behaviours. ChangeDraculaState starts and
		/// stops them by state and null-checks each handle so no behaviour runs twice.
		/// </summary>
		private Coroutine          _batCircle;

		/// <summary>
		/// Bats spawned by Dracula, registered through AddBatToList. All of them are killed when
		/// Dracula's health reaches zero.
		/// </summary>
		private List<DraculasBat> _draculasBats;
		private Coroutine         _spawnBats;
		private Coroutine         _dashAway;
		private Coroutine         _spawnBatsAsCircle;

		[Separator("Dracula")]
		public GameObject     dashObject;

		/// <summary>
		/// Dracula's sprite and shadow, hidden for the ten seconds of a bat circle and shown again
		/// afterwards.
		/// </summary>
		public SpriteRenderer actualSprite;
		public SpriteRenderer shadow;

		/// <summary>
		/// Helper transform that orbiting enemies rotate around a pivot. It is detached from the
		/// enemy with SetParent(null) so it does not inherit the enemy's motion, and OnDestroy
		/// removes it.
		/// </summary>
		public GameObject           objectHelpRotation;
		/// <summary>
		/// Chests spawned by El Capitan. Die kills any still alive when El Capitan dies.
		/// </summary>
		public List<GameObject>     activeChests;

		// Yeetus
		[Separator("Yeetus")]
		public GameObject yeetusSnowball;

		/// <summary>
		/// Running or ThrowingSnowball, shared by Yeetus and Glutton. Their orbit and their facing
		/// updates pause while a throw is in progress.
		/// </summary>
		private YeetusState _yeetusState;
		/// <summary>
		/// Centre the Yeetus or Glutton orbit follows. It starts as the player (Yeetus) or the
		/// house (Glutton) and can be swapped during the fight.
		/// </summary>
		private GameObject  _yeetusPivot;
		/// <summary>
		/// Once Yeetus drops to half health this is set, and snowballs aim at the house and come
		/// every 4 seconds instead of every 8.
		/// </summary>
		private bool        _yeetusTargetIsHouse = false;

		// Silverbane Bay
		private bool _ghostiePirateCanTakeDamage = false;

		// Tree Ent
		private bool _treeEntCanAttack  = false;
		/// <summary>
		/// A Tree Ent may not move until SendTreeEntToDestination sets this two seconds after
		/// spawning.
		/// </summary>
		private bool _treeEntCanMove    = false;

		// Last Boss Matriarch Variables
		[Separator("Matriarch Variables")]
		public GameObject          matriarch_yeetusSnowball;
		/// <summary>
		/// Prefabs and components the Matriarch reuses to copy other bosses' attacks.
		/// </summary>
		public GameObject          matriarch_gluttonBall;
		public RootBehaviour       groveKeeperRoot;
		public BugBugEgg           bugbugEgg;
		public YeetusSnowball      yeetusBall;
		public GluttonSnowball     gluttonBall;

		/// <summary>
		/// Enemy entries the Matriarch summons in its rotating mob waves: skeleton mobs, hogriders,
		/// bats and chests.
		/// </summary>
		public EnemyDatabaseEntry skullyMob;
		public EnemyDatabaseEntry hogriderMob;
		public EnemyDatabaseEntry draculaMob;
		public EnemyDatabaseEntry mimicsMob;

		/// <summary>
		/// Matriarch action sequencing. _nextNumberOfSnaps picks the next action;
		/// _previousNumberOfSnaps lets the mob wave choose which attack follows it; _mobSpawn
		/// cycles through the four mob groups.
		/// </summary>
		private int _previousNumberOfSnaps;
		private int _nextNumberOfSnaps;
		private int _mobSpawn;

		/// <summary>
		/// When true, the Matriarch's snowball aims at the house rather than the player.
		/// </summary>
		public  bool        matriarch_RageMode;
		/// <summary>
		/// Bats spawned by the Matriarch, killed when its health reaches zero.
		/// </summary>
		private List<DraculasBat> _matriarchBats;

		/// <summary>
		/// Effect spawned on every Matriarch snap, parented to snapObjectParent and removed after
		/// two seconds.
		/// </summary>
		public GameObject snapObject;
		public Transform  snapObjectParent;

		//El Capi
		private const int NUMBER_OF_CHESTS = 40;
		/// <summary>
		/// Orbit radius and angular speed used by every orbit method. Start and InitializeBosses
		/// overwrite them for El Capitan-style minions, Yeetus and Glutton; other orbiting bosses
		/// use the values the component holds.
		/// </summary>
		[Separator("El Capitan")]
		public        float orbitDistance = 10.0f;
		/// <summary>
		/// At 180 degrees per second the helper point completes a lap in 2 seconds; at 30 it takes
		/// 12.
		/// </summary>
		public        float orbitDegreesPerSec = 180.0f;
		//---------------------------------------------------------------
		// Events
		public event EnemyStateHandler OnEnemyStateChanged;

		//---------------------------------------------------------------
		// Monobehaviour Functions
		protected virtual void OnEnable()
		{
			// Caches components each time the object is enabled. The sprite renderer sits on the
			// Enemy's enemySprite child, not on this object.
			_SpriteRenderer = GetComponent<Enemy>().enemySprite.GetComponent<SpriteRenderer>();

			_Animator = GetComponent<Animator>();

			_rigidbody      = GetComponent<Rigidbody>();

			// Warp puts the agent exactly at the transform's current position, so pathing starts
			// from where the object stands when enabled.
			_navMeshAgent = GetComponent<NavMeshAgent>();
			if (_navMeshAgent != null)
			{
				_navMeshAgent.Warp(transform.position);
			}
			
			// The handler is added here and removed in OnDisable, so each enable/disable pair
			// leaves exactly one subscription.
			OnEnemyStateChanged += OnStateChange;

			// Subscribes to future changes, then applies the current state at once so the first
			// Update already sees a pause.
			GameStateManager.Instance.OnGameStateChanged += OnGameStateChanged;
			OnGameStateChanged(GameStateManager.Instance.CurrentGameState);
			_gameState = GameStateManager.Instance.CurrentGameState;
		}

		protected virtual void OnDisable()
		{
			OnEnemyStateChanged -= OnStateChange;
			GameStateManager.Instance.OnGameStateChanged -= OnGameStateChanged;
		}

		/// <summary>
		/// Sets up movement and per-type behaviour once the configuration is known. The state
		/// machine starts half a second later through ChangeStateOnStart.
		/// </summary>
		void Start()
		{
			Enemy enemy = GetComponent<Enemy>();

			// Builds the configuration from the Enemy component if nothing assigned enemyInstance
			// beforehand.
			if (enemyInstance == null && enemy.enemyInformation != null) enemy.SetEnemyInformation(enemy.enemyInformation, 1.0f, false, -1);
			// Without configuration Start stops here: no speed is set and no state is applied.
			if (enemyInstance.enemyInformation == null) return;

			//Targets
			if (enemyInstance.enemyInformation.enemyToAttackHouse) _targetIsHouse = true;

			// Delays the first state application by half a second.
			Invoke(nameof(ChangeStateOnStart), 0.5f);

			//Boss
			if (enemyInstance.enemyInformation.boss) InitializeBosses();
			else
			{
				//Monastery Graveyard
				if (enemyInstance.enemyInformation.spittingEnemy)
				{
					// Spitting enemies fire every 5 seconds, starting after 1. Auto-braking is off
					// so the agent does not slow down before its far destination.
					InvokeRepeating(nameof(Spit), 1.0f, 5.0f);
					_navMeshAgent.autoBraking = false;

					// Picks a point 1000 units past the enemy in the player's direction and snaps
					// it to the nearest NavMesh point. Move destroys the spitter when it arrives.
					GetNewDestinationClosePosition((transform.position + (GameController.player.transform.position - transform.position).normalized * 1000));
				}
				//El Capi
				else if (enemyInstance.enemyInformation.rotateAroundTheTarget)
				{
					// Minions that circle their target use their attack distance as orbit radius,
					// turn at 30 degrees per second, and accelerate hard so they keep up with the
					// moving helper point.
					_navMeshAgent.acceleration = 200.0f;
					orbitDistance = enemyInstance.enemyInformation.attackDistance;
					orbitDegreesPerSec = 30.0f;
				}
			}

			//NavMeshAgent
			_navMeshAgent.speed = enemyInstance.enemyInformation.movementSpeed;
			// Stores the base speed so SlowThisEnemy always divides the unslowed value and
			// RestoreSpeed can return to it.
			_navMeshAgentOriginalSpeed = _navMeshAgent.speed;
		}

		/// <summary>
		/// Calls OnStateChange directly rather than SetCurrentState, because SetCurrentState
		/// ignores a state equal to the current one and so would not apply the field's default
		/// value.
		/// </summary>
		void ChangeStateOnStart()
		{
			// Huntsman Grove biome minions also get moved near their destination and are held in
			// place for two seconds.
			if (enemyInstance.enemyInformation.biomeMinion && enemyInstance.enemyInformation.biomeType == BiomeType.HuntsmanGrove)
			{
				OnStateChange(_currentState);
				StartCoroutine(SendTreeEntToDestination());
			}
			else
			{
				OnStateChange(_currentState);
			}
		}

		/// <summary>
		/// Subscribed to OnEnemyStateChanged, so it runs after every real state change. Each case
		/// sets whether physics or the agent controls the body and whether the attack loop keeps
		/// running.
		/// </summary>
		void OnStateChange(EnemyState newEnemyState)
		{
			switch (newEnemyState)
			{
				case EnemyState.Moving:
					// Kinematic while the agent steers. Only KnockedBack makes the body
					// non-kinematic so AddForce can move it.
					_rigidbody.isKinematic = true;
					// El Capitan's agent stays disabled because it moves by transform, so it is
					// skipped here.
					if (!enemyInstance.enemyInformation.boss || enemyInstance.enemyInformation.bossName != Boss.ElCapitan)
					{
						_navMeshAgent.enabled = true;
						_navMeshAgent.isStopped = false;
					}

					// A running camp enemy picks a random spot. Any other enemy calls
					// GetANewTarget, whose own SetCurrentState(Moving) returns at once because the
					// state is already Moving, so there is no loop.
					if (enemyInstance.enemyInformation.campEnemy && _campMobIsRunning)
					{
						GetNewRandomDestination();
					}
					else GetANewTarget();

					if (_attackingCoroutine != null)
					{
						StopCoroutine(_attackingCoroutine);
						_attackingCoroutine = null;
					}

					_Animator.SetBool("Attack", false);
					break;
				case EnemyState.Attacking:
					_rigidbody.isKinematic = true;
					if (!enemyInstance.enemyInformation.boss || enemyInstance.enemyInformation.bossName != Boss.ElCapitan)
					{
						_navMeshAgent.enabled = true;
					}
					// Starts the attack loop, which runs for as long as the state stays Attacking.
					_attackingCoroutine     = StartCoroutine(DoAttack());
					break;
				case EnemyState.KnockedBack:
					// Hands the body to physics: the agent is disabled and the body becomes
					// dynamic. GettingKnockedBack returns the enemy to Moving after one second.
					_rigidbody.isKinematic = false;
					_navMeshAgent.enabled = false;
					if (_attackingCoroutine != null)
					{
						StopCoroutine(_attackingCoroutine);
						_attackingCoroutine = null;
					}

					break;
				// Leaves the agent enabled. StunThisEnemyForXSeconds stops it with isStopped, and
				// the Moving case clears isStopped again.
				case EnemyState.Stunned:
					if (_attackingCoroutine != null)
					{
						StopCoroutine(_attackingCoroutine);
						_attackingCoroutine = null;
					}

					break;
				case EnemyState.Scared:
					_rigidbody.isKinematic = true;
					if (!enemyInstance.enemyInformation.boss || enemyInstance.enemyInformation.bossName != Boss.ElCapitan)
					{
						_navMeshAgent.enabled = true;
					}

					if (_attackingCoroutine != null)
					{
						StopCoroutine(_attackingCoroutine);
						_attackingCoroutine = null;
					}

					_Animator.SetBool("Attack", false);
					break;
				case EnemyState.Dead:
					_rigidbody.isKinematic = true;
					if (!enemyInstance.enemyInformation.boss || enemyInstance.enemyInformation.bossName != Boss.ElCapitan)
					{
						_navMeshAgent.enabled = true;
					}
					if (_attackingCoroutine != null)
					{
						StopCoroutine(_attackingCoroutine);
						_attackingCoroutine = null;
					}

					break;
				// Any state value without a case stops the attack loop and then throws.
				default:
					if (_attackingCoroutine != null)
					{
						StopCoroutine(_attackingCoroutine);
						_attackingCoroutine = null;
					}

					throw new System.ArgumentOutOfRangeException(nameof(newEnemyState), newEnemyState, null);
			}
		}

		void OnGameStateChanged(GameState newGameState)
		{
			_gameState = newGameState;
		}

		// In combination with GameOver
		public void GetANewTarget()
		{
			// Picks the next target and moves toward it. The house is used for house attackers, a
			// random vegetable for random-veggie enemies, and otherwise a vegetable of the
			// attracted type, then any vegetable, then the house. If the state was not Moving,
			// SetCurrentState fires OnStateChange, which calls this method again; that inner call
			// finishes its own choice before this one continues.
			if (enemyInstance.enemyInformation.rotateAroundTheTarget)
			{
				 _canStartRotating = false;
			}
			SetCurrentState(EnemyState.Moving);
			// Bosses, spitters and running camp enemies steer themselves, so they only get the
			// Moving state.
			if (enemyInstance.enemyInformation.boss || enemyInstance.enemyInformation.spittingEnemy) return;
			if (enemyInstance.enemyInformation.campEnemy && enemyInstance.enemyInformation.runAwayEnemy) return;

			if (enemyInstance.enemyInformation.enemyToAttackHouse)
			{
				target          = GameController.houseTarget;
				_targetIsHouse = true;
			}
			else if (enemyInstance.enemyInformation.attackRandomVeggie)
			{
				// If there is no vegetable, the null-conditional yields null and the house is used
				// instead.
				target          = GameController.GetRandomVegetable()?.gameObject;
				_targetIsHouse = false;
				if (target == null)
				{
					target          = GameController.houseTarget;
					_targetIsHouse = true;
				}
			}
			else
			{
				// With no preferred vegetable the target is left as it was. The comparison below
				// recomputes the house flag, so the true set here only survives if the target
				// already is the house.
				if (enemyInstance.enemyInformation.vegetableThatThisEnemyIsAttracted == null) 
					_targetIsHouse = true;
				else 
					target = GameController.GetRandomVegetableById(enemyInstance.enemyInformation.vegetableThatThisEnemyIsAttracted.itemID)?.gameObject;
				
				_targetIsHouse = target == GameController.houseTarget;
				// Fallback chain: preferred vegetable, then any vegetable, then the house.
				if (target == null)
				{
					target = GameController.GetRandomVegetable()?.gameObject;
				}

				if (target == null)
				{
					target          = GameController.houseTarget;
					_targetIsHouse = true;
				}
			}

			// No target even after falling back to the house. The enemy is marked Dead without
			// calling Die.
			if (target == null)
			{
				SetCurrentState(EnemyState.Dead);
				return;
			}

			// A vegetable on a field with an active force field is swapped for the force field, so
			// the enemy has to break the field first.
			if (!_targetIsHouse && target.GetComponent<Vegetable.Vegetable>() != null)
			{
				if (target.GetComponent<Vegetable.Vegetable>().CurrentSquare.farmField.hasForceFieldActivated)
				{
					target = target.GetComponent<Vegetable.Vegetable>().CurrentSquare.farmField.forceField;
					_targetIsForceField = true;
					_targetIsScarecrow = false;
				}
				else
				{
					_targetIsForceField = false;
					_targetIsScarecrow = false;
				}
			}
			else
			{
				_targetIsForceField = false;
				_targetIsScarecrow = false;
			}

			// Computes an attack point around whatever target was chosen and sends the agent
			// there.
			SetPositionToAttack();
		}
		
		/// <summary>
		/// Per-frame driver. It handles pause and game over, waits for camp enemies to be seen,
		/// moves the enemy, and flips non-boss sprites toward the target.
		/// </summary>
		void Update()
		{
			if(_gameState == GameState.Pause) return;
			// Unmutes the enemy's audio whenever time is running.
			if (enemyInstance.enemyAudioSource != null && Time.timeScale > 0) enemyInstance.enemyAudioSource.mute = false;

			// When the house has fallen, every enemy fades its audio and deactivates through
			// GameOver instead of moving.
			if (GameController.gameControllerBehaviour.houseIsDead)
			{
				StartCoroutine(GameOver());
				return;
			}
			
			// A camp enemy stays put until it appears on screen. It then gets an indicator, starts
			// wandering, and vanishes after 15 seconds unless it is killed first.
			if (enemyInstance.enemyInformation.campEnemy && !_campMobIsRunning)
			{
				if (IsVisible())
				{
					SpawnIndicatorForThisEnemy();
					_campMobIsRunning = true;
					GetNewRandomDestination();
					Invoke(nameof(CampEnemyDisappear), 15.0f);
				}
				else return;
			}

			Move();
			
			//Matriarch
			if (enemyInstance != null 
			    && enemyInstance.enemyInformation != null 
			    && enemyInstance.enemyInformation.boss 
			    && enemyInstance.enemyInformation.bossName == Boss.Matriarch
			    && GameController.gameControllerBehaviour.bossPrefab == null)
			{
				// The first Matriarch found registers itself as the boss, so runsTowardsBoss
				// minions know where to go.
				GameController.gameControllerBehaviour.bossPrefab = gameObject;
			}

			// Flip the sprite if the enemy is facing the wrong direction.
			if (target != null && !enemyInstance.enemyInformation.boss)
			{
				// SignedAngle around the up axis compares the direction to the target with a fixed
				// reference pointing along the x=z diagonal. A target along +x gives a negative
				// angle and the flipped pose; one along +z gives a positive angle and the normal
				// pose. An angle of exactly 0 keeps the normal pose.
				var directionVector = target.transform.position - transform.position;
				var returnVector    = Quaternion.Euler(35, 45, 0) * Vector3.forward;

				// The Vector.Angle does not return the correct value if the angle calculated is >90 and
				// therefore returns a value between 0 and 90, so we have to calculate the Angle with the cross product
				// https://docs.unity3d.com/ScriptReference/Vector3.Angle.html
				float AngleDegressBetweenTargetAndEnemy = Vector3.SignedAngle(directionVector, returnVector, Vector3.up);
				bool  shouldBeFliped                    = false;

				if (AngleDegressBetweenTargetAndEnemy > 0) shouldBeFliped                                         = false;
				else if (AngleDegressBetweenTargetAndEnemy < 0) shouldBeFliped                                    = true;

				if (shouldBeFliped)
				{
					// The flipped pose turns the first child to yaw 225 and the health canvas 180
					// degrees about y alongside it.
					gameObject.transform.GetChild(0).localRotation = Quaternion.Euler(-30f, 225f, 0f);
					enemyInstance.hpCanvas.transform.localEulerAngles                                           = new Vector3(0f, 180f, 0f);
				}
				else
				{
					gameObject.transform.GetChild(0).localRotation = Quaternion.Euler(30f, 45f, 0f);
					enemyInstance.hpCanvas.transform.localEulerAngles                                           = new Vector3(0f, 0f, 0f);
				}
			}
			else if (target == null && !enemyInstance.enemyInformation.boss)
			{
				// With no target, the facing follows the agent's destination using the same angle
				// test.
				var directionVector = _navMeshAgent.destination - transform.position;
				var returnVector    = Quaternion.Euler(35, 45, 0) * Vector3.forward;

				// The Vector.Angle does not return the correct value if the angle calculated is >90 and
				// therefore returns a value between 0 and 90, so we have to calculate the Angle with the cross product
				// https://docs.unity3d.com/ScriptReference/Vector3.Angle.html
				float AngleDegressBetweenTargetAndEnemy = Vector3.SignedAngle(directionVector, returnVector, Vector3.up);
				bool  shouldBeFliped                    = false;
				if (AngleDegressBetweenTargetAndEnemy > 0) shouldBeFliped  = false;
				else if (AngleDegressBetweenTargetAndEnemy < 0) shouldBeFliped         = true;

				if (shouldBeFliped)
				{
					gameObject.transform.GetChild(0).localRotation = Quaternion.Euler(-30f, 225f, 0f);
					enemyInstance.hpCanvas.transform.localEulerAngles                                           = new Vector3(0f, 180f, 0f);
				}
				else
				{
					gameObject.transform.GetChild(0).localRotation = Quaternion.Euler(30f, 45f, 0f);
					enemyInstance.hpCanvas.transform.localEulerAngles                                           = new Vector3(0f, 0f, 0f);
				}
			}
		}
        // ReSharper disable Unity.PerformanceAnalysis
		void SetPositionToAttack()
		{
			// Chooses a point on a ring around the target. Example: attackDistance 4, target at
			// (10, 2, 20) and ring direction (0.6, 0.8) give (12.4, 0, 23.2) before NavMesh
			// snapping.
			if (target == null) return;
			int attackDistance                = enemyInstance.enemyInformation.attackDistance;
			Vector3 randomPointOnCircle       = RandomPointOnCircleEdge(attackDistance);
			Vector3 positionWithNoHeight      = new Vector3(target.transform.position.x, 0, target.transform.position.z) + randomPointOnCircle;
			// Houses and scarecrows use a ring five units wider than the attack distance.
			if (_targetIsHouse || _targetIsScarecrow)
			{
				positionWithNoHeight = new Vector3(target.transform.position.x, 0, target.transform.position.z) + RandomPointOnCircleEdge(attackDistance + 5);
			}
			// Snaps the point to the closest NavMesh location within 999 units. Area mask 1
			// selects NavMesh area 0 only.
			NavMesh.SamplePosition(positionWithNoHeight, out var hit, 999, 1);
			_targetPositionToStartAttacking = hit.position;
			// SetDestination is only valid on an enabled agent standing on the NavMesh, so it is
			// skipped otherwise.
			if (_navMeshAgent != null && _navMeshAgent.isOnNavMesh)
			{
				_navMeshAgent.SetDestination(_targetPositionToStartAttacking);
			}
		}

		/// <summary>
		/// A normalized point inside the unit circle gives a random unit direction, which is scaled
		/// to the radius and laid flat in the XZ plane. If insideUnitCircle returns the origin,
		/// normalizing gives zero and the point is the centre.
		/// </summary>
		Vector3 RandomPointOnCircleEdge(float radius)
		{
			var vector2 = Random.insideUnitCircle.normalized * radius;
			return new Vector3(vector2.x, 0, vector2.y);
		}

		public EnemyState GetCurrentState()
		{
			return _currentState;
		}

		/// <summary>
		/// Moves the enemy according to its type, called once per Update. It first drops the
		/// Attacking state when the enemy has drifted off its attack point, then runs the boss
		/// switch or the minion logic.
		/// </summary>
		void Move()
		{
			var	enemyInformation = enemyInstance.enemyInformation;
			// A disabled agent means knockback or a paused body, so Move returns. El Capitan is
			// the exception because its agent is always disabled.
			if (_navMeshAgent.enabled == false)
			{
				if (!enemyInformation.boss || enemyInformation.bossName != Boss.ElCapitan)
				{
					return;
				}
			}
			
			// Tree Ent spawn, doesn't move to attack the house
			if (enemyInformation.biomeMinion && enemyInformation.biomeType == BiomeType.HuntsmanGrove && !_treeEntCanMove) return;

			// When it starts to move it can't attack (unless is a ranged)
			if (_currentState == EnemyState.Attacking && _navMeshAgent.remainingDistance > 0.1f && !enemyInformation.rotateAroundTheTarget)
			{
				// A non-orbiting enemy with more than 0.1 units of path left goes back to Moving.
				// The state change stops the attack loop through OnStateChange, and the coroutine
				// is stopped here as well.
				SetCurrentState(EnemyState.Moving);
				if (_attackingCoroutine != null)
				{
					StopCoroutine(_attackingCoroutine);
				}
			}
			else if(_currentState == EnemyState.Attacking && _navMeshAgent.remainingDistance > enemyInformation.attackDistance && enemyInformation.rotateAroundTheTarget)
			{
				// Orbiting enemies only drop out of Attacking once the remaining path exceeds
				// their attack distance.
				SetCurrentState(EnemyState.Moving);
				if (_attackingCoroutine != null)
				{
					StopCoroutine(_attackingCoroutine);
				}
			}
			
			// Only Moving enemies and orbiters move further. A knockback in progress or a stun
			// also stops movement here.
			if (_currentState != EnemyState.Moving && !enemyInformation.rotateAroundTheTarget) return;
			if (_gettingKnockedBack) return;
			if (_currentState == EnemyState.Stunned) return;
			
			// The flag passed here is a first guess; RotateSprite recomputes it from the target or
			// the boss destination.
			RotateSprite(_navMeshAgent.destination.x < transform.position.x);

			if (enemyInformation.boss)
			{
				switch (enemyInformation.bossName)
				{
					//Skully
					case Boss.Skully when !_navMeshAgent.pathPending && _navMeshAgent.remainingDistance < 0.5f:
						// Once the path is computed and Skully is within 0.5 units of its
						// waypoint, it heads for the next one.
						SkullyGoToNextPoint();
						break;
					// Sandrhino plans a new dash only after arriving and when no plan is running.
					// The coroutine clears _sandrhinoMoving when it finishes.
					case Boss.Sandrhino when !_navMeshAgent.pathPending && _navMeshAgent.remainingDistance < 0.5f && _sandrhinoMoving == null:
						_sandrhinoIsDashing = false;
						_sandrhinoMoving = StartCoroutine(SandrhinoGetNextPosition());
						break;
					//Can hurt
					//Can not hurt
					case Boss.HogRider:
						// Hogrider cycle. A chasing state follows an offset point until the player
						// is within minimumDistance, then switches to ChangingState while a
						// horn-and-dash coroutine runs. Arrival after a dash returns it to
						// chasing.
						switch (_hogriderState)
						{
							//Can't hurt
							case HogriderState.HogChasing:
								// Distance is measured from the enemy's position flattened to y =
								// 0.
								if (GameController.GetDistanceToPlayer(new Vector3(transform.position.x, 0, transform.position.z)) > enemyInformation.minimumDistance)
								{
									HogGetNextPosition();
								}
								else
								{
									_hogriderState = HogriderState.ChangingState;
									StartCoroutine(HogDash());
								}

								break;
							//Can't hurt
							case HogriderState.RiderChasing:
								if (GameController.GetDistanceToPlayer(new Vector3(transform.position.x, 0, transform.position.z)) > enemyInformation.minimumDistance)
								{
									RiderGetNextPosition();
								}
								else
								{
									_hogriderState = HogriderState.ChangingState;
									StartCoroutine(RiderDash());
								}

								break;
							//Can hurt
							case HogriderState.RiderDashing when !_navMeshAgent.pathPending && _navMeshAgent.remainingDistance < 0.5f:
								//Cancel horizontal velocity
								if (_hogDashingNumber == 3)
								{
									// The rider dashes three times in a row. RiderDash raises the
									// count to 1, 2 and then 3, and arrival at 3 resets it and
									// goes back to chasing.
									_hogDashingNumber = 0;
									_navMeshAgent.velocity = Vector3.zero;
									_hogriderState = HogriderState.RiderChasing;
								}
								else
								{
									_hogriderState = HogriderState.ChangingState;
									StartCoroutine(RiderDash());
								}

								break;
							//Can hurt
							case HogriderState.HogDashing when !_navMeshAgent.pathPending && _navMeshAgent.remainingDistance < 0.5f:
								//Cancel horizontal velocity
								_navMeshAgent.velocity = Vector3.zero;
								// The hog dashes once per cycle; arrival stops it and resumes
								// chasing.
								_hogriderState = HogriderState.HogChasing;
								break;
							//Can't hurt
							case HogriderState.RiderMoving when !_navMeshAgent.pathPending && _navMeshAgent.remainingDistance < 0.5f:
								//Cancel horizontal velocity
								_navMeshAgent.velocity = Vector3.zero;
								_hogriderState = HogriderState.RiderChasing;
								break;
							//Can't hurt
							case HogriderState.HogMoving when !_navMeshAgent.pathPending && _navMeshAgent.remainingDistance < 0.5f:
								//Cancel horizontal velocity
								_navMeshAgent.velocity = Vector3.zero;
								_hogriderState = HogriderState.HogChasing;
								break;
							case HogriderState.ChangingState:
								//Cancel horizontal velocity
								_navMeshAgent.velocity = Vector3.zero;
								// Holds the Hogrider still every frame while a dash wind-up
								// coroutine is running.
								break;
							case HogriderState.Attacking:
								break;
							default:
								break;
						}

						break;
					case Boss.Dracula:
						// Dracula and the Matriarch circle the house, El Capitan circles the
						// player, and Yeetus and Glutton circle their current pivot.
						DraculaOrbit(GameController.house.gameObject);
						break;
					case Boss.ElCapitan:
						ElCapitanOrbit();
						break;
					case Boss.Yeetus:
						YeetusOrbit(_yeetusPivot);
						break;
					case Boss.Glutton:
						GluttonOrbit(_yeetusPivot);
						break;
					case Boss.Matriarch:
						Matriarch_Orbit(GameController.house.gameObject);
						break;
					case Boss.GroveKeeper:
						break;
					case Boss.Bugbug:
						break;
				}
			}
			else
			{
				// Snowscale Tundra minions detach their helper point on their first Move and start
				// circling at once, without walking to an attack point first.
				if (enemyInformation.biomeMinion && enemyInformation.biomeType == BiomeType.SnowscaleTundra && _canStartRotating == false)
				{
					objectHelpRotation.transform.SetParent(null);
					_canStartRotating = true;
				}
				if (enemyInformation.rotateAroundTheTarget && _canStartRotating)
				{
					if (enemyInformation.biomeMinion && enemyInformation.biomeType == BiomeType.SnowscaleTundra)
					{
						// These minions always circle the player, whatever target was picked.
						target = GameController.player.gameObject;
					}
					EnemyRotateAroundTarget(target);
					// Circling counts as attacking, so the attack loop starts the first time the
					// orbit runs.
					if(_currentState != EnemyState.Attacking) SetCurrentState(EnemyState.Attacking);
				}
				else if (enemyInformation.spittingEnemy)
				{
					//Monastery Graveyard
					if (!_navMeshAgent.pathPending && _navMeshAgent.remainingDistance < 0.2f)
					{
						// A spitter that reaches its far destination is removed with Destroy,
						// without going through Die.
						Destroy(gameObject);
					}
				}
				else
				{
					//Silverbane Ghost
					if (enemyInformation.biomeMinion && enemyInformation.biomeType == BiomeType.SilverbaneBay && !_ghostiePirateCanTakeDamage && _navMeshAgent.remainingDistance <= enemyInformation.distanceToBeTargetable)
					{
						// Silverbane Bay ghosts can only be damaged or scared once they are within
						// distanceToBeTargetable of their destination.
						SetGhostieTargetable();
					}
					// Minions that feed the boss re-path to its current position every frame.
					// Within 3 units they heal it through DevourMob and die. With no boss
					// registered they die at once.
					if (enemyInformation.runsTowardsBoss)
					{
						if (GameController.gameControllerBehaviour.bossPrefab != null)
						{
							_navMeshAgent.acceleration = 100;
							_navMeshAgent.SetDestination(GameController.gameControllerBehaviour.bossPrefab.transform.position);
							if (_navMeshAgent.remainingDistance <= 3f)
							{ 
								GameController.gameControllerBehaviour.bossPrefab.GetComponent<EnemyBehaviour>().DevourMob();
								Die();
							}
						}
						else
						{
							Die();
						}
					}

					else if (_navMeshAgent.remainingDistance <= 0.1f)
					{
						// Arrival at the attack point. Running camp enemies pick another random
						// spot, orbiters detach their helper and start circling, and everything
						// else starts attacking.
						if (enemyInformation.campEnemy)
						{
							if (enemyInformation.runAwayEnemy && _campMobIsRunning) GetNewRandomDestination();
						}
						else
						{
							if (enemyInformation.rotateAroundTheTarget)
							{
								objectHelpRotation.transform.SetParent(null);
								_canStartRotating = true;
							}
							else
							{
								//Tree Ent
								if (enemyInformation.biomeMinion && enemyInformation.biomeType == BiomeType.HuntsmanGrove) _treeEntCanAttack = true;
								SetCurrentState(EnemyState.Attacking);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Slows by a factor of 6, or 12 for a double effect. Both divide the stored original
		/// speed, so repeated calls do not stack. Example: original 12 gives 2, or 1 for a double
		/// effect. Bosses are never slowed.
		/// </summary>
		public void SlowThisEnemy(bool doubleEffect)
		{
			if (enemyInstance.enemyInformation.boss) return;
			if (doubleEffect) _navMeshAgent.speed = _navMeshAgentOriginalSpeed / 12;
			else _navMeshAgent.speed              = _navMeshAgentOriginalSpeed / 6;
		}

		/// <summary>
		/// Returns to the base speed stored in Start or SetMovementSpeedDelay. This also undoes a
		/// slow-goo reduction.
		/// </summary>
		public void RestoreSpeed()
		{
			_navMeshAgent.speed = _navMeshAgentOriginalSpeed;
		}

		/// <summary>
		/// Handles the consequences of dying: unlocks, achievements, spawns on death, HUD cleanup,
		/// and the kill mission credit for non-bosses. It ends by destroying the object. It runs
		/// once per kill from TakeDamage, and also from the feed-the-boss logic and
		/// KillGluttonMobs.
		/// </summary>
		void Die()
		{
			SetCurrentState(EnemyState.Dead);

			var enemyInformation = enemyInstance.enemyInformation;
			// The first kill of a listed, non-minion enemy unlocks its entry and shows a
			// notification to each player.
			if (enemyInformation.bossMinionEnemy == false && // Do not give books if enemy is boss minion
			    enemyInformation.dontShowOnVeggiepedia == false && // Do not give books if enemy should not appear on Veggiepedia
			    SaveStateBehaviour.instance.gameStateSave.listEnemiesUnlocked.Contains(enemyInformation.id) == false) // Only give enemy as opened the first time killed
			{
				if (enemyInformation.boss && (enemyInformation.bossName == Boss.Dracula || enemyInformation.bossName == Boss.Skully))
				{
					// A first kill of Dracula or Skully also drops one carnival invite.
					enemyInstance.InstantiateCarnivalInvite(1);
				}
				SaveStateBehaviour.instance.gameStateSave.listEnemiesUnlocked.Add(enemyInformation.id);
				GameController.HUD_Controller_Player.NotificationVeggiepedia(true);
				if (GameController.coopPlayer) GameController.HUD_Controller_Coop.NotificationVeggiepedia(true);
				// Collects every ordinary, listed enemy in the database; the achievement unlocks
				// once each of their ids is in the unlocked list.
				var allOpenedEnemies = GameController.databasesController.enemyDatabase.enemies.FindAll(
					delegate(EnemyDatabaseEntry x)
					{
						return x.boss == false && x.bossMinionEnemy == false &&
						       x.dontShowOnVeggiepedia == false;
					});
				bool allEnemiesFound = true;
				foreach (EnemyDatabaseEntry enemy in allOpenedEnemies)
				{
					if (!SaveStateBehaviour.instance.gameStateSave.listEnemiesUnlocked.Contains(enemy.id))
						allEnemiesFound = false;
				}
				if (allEnemiesFound)
				{
					SteamScript.instanceSteamScript.UnlockAchievement(SteamScript.Achievement.ALL_ENEMIES);
				}
			}
			
			// Exploding enemies leave three enemies of their configured type at the spot where
			// they died.
			if (enemyInformation.explode)
			{
				for (int i = 0; i < 3; i++)
				{
					GameController.gameControllerBehaviour.SpawnEnemyAfterDeath(transform.position, enemyInformation.enemySpawnAfterExplosion,
						gameObject, true);
				}
			}
			
			// Hunting grounds spawning after death
			if (enemyInformation.biomeMinion && enemyInformation.biomeType == BiomeType.SouthernBarrens)
			{
				// Southern Barrens biome minions leave two follow-up mobs.
				for (int i = 0; i < 2; i++)
				{
					GameController.gameControllerBehaviour.SpawnEnemyAfterDeath(transform.position, enemyInformation.mobToSpawnAfterDeath,
						gameObject, true);
				}
			}
			
			GameController.EnemyDied(enemyInstance);

			// Indicators are destroyed one by one, skipping entries already gone.
			if (enemyIndicator != null && enemyIndicator.Count > 0)
			{
				for (var i = 0; i < enemyIndicator.Count; i++)
				{
					var enemyIndicat = enemyIndicator[i];
					if (enemyIndicat != null) Destroy(enemyIndicat.gameObject);
				}
			}


			// Each boss closes its HUD bar and unlocks its kill achievement. Multi-stage bosses
			// only do so when the shared health counter kept by GameController has reached zero.
			if (enemyInformation.boss)
			{
				var bossName = enemyInformation.bossName;
				switch (bossName)
				{
					case Boss.Skully:
						TurOffAndResetBossBar();
						_Animator.SetBool("Poof", false);

						_Animator.SetBool("Moving", true);
						_Animator.SetBool("Skully", true);
						
						SteamScript.instanceSteamScript.UnlockAchievement(SteamScript.Achievement.KILL_SKULLY);
						break;
					case Boss.GroveKeeper:
						TurOffAndResetBossBar();

						SteamScript.instanceSteamScript.UnlockAchievement(SteamScript.Achievement.KILL_GROVE);
						break;
					case Boss.Bugbug:
						TurOffAndResetBossBar();

						SteamScript.instanceSteamScript.UnlockAchievement(SteamScript.Achievement.KILL_BUGBUG);
						break;
					case Boss.Sandrhino:
						if (GameController.sandrhinoCurrentHp <= 0)
						{
							TurOffAndResetBossBar();
							SteamScript.instanceSteamScript.UnlockAchievement(SteamScript.Achievement.KILL_SANDRHINO);
						}

						break;
					case Boss.HogRider:
						// Only the hog form's death ends the fight; the rider form's zero health
						// calls CallHog instead.
						if (_hogriderMode == 1)
						{
							TurOffAndResetBossBar();

							SteamScript.instanceSteamScript.UnlockAchievement(SteamScript.Achievement.KILL_HOGRIDER);
						}

						break;
					case Boss.Yeetus:
						TurOffAndResetBossBar();

						SteamScript.instanceSteamScript.UnlockAchievement(SteamScript.Achievement.KILL_YEETUS);
						break;
					case Boss.ElCapitan:
						TurOffAndResetBossBar();
						// Chests already destroyed are skipped; every live chest is killed with
						// its boss.
						foreach (var chest in activeChests.Where(chest => chest != null)) chest.GetComponent<ElCapitansChest>().KillThisChest();

						SteamScript.instanceSteamScript.UnlockAchievement(SteamScript.Achievement.KILL_ELCAPITAN);
						break;
					case Boss.Dracula:
						TurOffAndResetBossBar();

						// Undoes the rainstorm started by Dracula's angry phase by restoring the
						// current biome's weather.
						GameController.ChangeCurrentWeatherWithType(GameController.currentBiome.weather.type);
						
						SteamScript.instanceSteamScript.UnlockAchievement(SteamScript.Achievement.KILL_DRACULA);
						// An extra achievement if no player death has been recorded in this save.
						if (SaveStateBehaviour.instance.gameStateSave.diedInThisSave == false)
						{
							SteamScript.instanceSteamScript.UnlockAchievement(SteamScript.Achievement.V_VEGAN);
						}
						break;
					case Boss.Glutton:
						// Stops the 30-second pivot change and kills every feed-the-boss minion
						// still on the map.
						CancelInvoke(nameof(GluttonChangeTarget));
						TurOffAndResetBossBar();
						KillGluttonMobs();

						SteamScript.instanceSteamScript.UnlockAchievement(SteamScript.Achievement.KILL_GLUTTON);
						break;
					case Boss.Matriarch:
						if (GameController.matriarchCurrentHp <= 0)
						{
							TurOffAndResetBossBar();
							// Any exception while killing the feeding minions is written to the
							// console so the remaining death steps still run.
							try
							{
								KillGluttonMobs();
							}
							catch (System.Exception e)
							{
								System.Console.WriteLine(e);
							}

							SteamScript.instanceSteamScript.UnlockAchievement(SteamScript.Achievement.KILL_MATRIARCH);
						}
						break;
				}
			}
			else if (enemyInformation.campEnemy)
			{
				// Killed camp enemies drop a random vegetable and report the kill to their camp.
				GameController.InstantiateRandomVegetable(transform.position);
				if (enemyCamp != null) enemyCamp.EnemyKilled();
			}

			if (!enemyInstance.enemyInformation.boss) GameController.PlayerDidAnAction(MissionActionType.ReleaseSouls, GameController.player);

			RemoveThisEnemyAsTarget(playerControllerTargetLocked);
			Destroy(gameObject);
		}
		
		public bool IsDead() => _dead;

		/// <summary>
		/// In a normal fight there is one boss bar per player; in a boss rush with extra bosses,
		/// the bar in this boss's slot is reset instead.
		/// </summary>
		void TurOffAndResetBossBar()
		{
			if (GameController.gameControllerBehaviour.bossRushExtraBosses == 0)
			{
				GameController.HUD_Controller_Player.TurnOffAndResetBossBar();
				if (GameController.coopPlayer != null) GameController.HUD_Controller_Coop.TurnOffAndResetBossBar();

			}
			else
			{
				GameController.HUD_Controller_Player.TurnOffAndResetMultipleBossBars(enemyInstance.bossRushExtraBossNumber);
				if (GameController.coopPlayer != null) 
					GameController.HUD_Controller_Coop.TurnOffAndResetMultipleBossBars(enemyInstance.bossRushExtraBossNumber);
			}
		}

		/// <summary>
		/// Applies damage and handles what follows. The order matters: immunity checks come first,
		/// then the damage is applied through Enemy, then zero health leads to a phase change or
		/// death, and otherwise boss thresholds are checked and the sprite blinks.
		/// </summary>
		public void TakeDamage(int damage, bool explosiveAttack = false)
		{
			// Ignores hits after death so Die cannot run twice.
			if(_dead) return;

			// Silverbane Bay ghosts ignore damage until SetGhostieTargetable runs.
			if (enemyInstance.enemyInformation.biomeMinion && enemyInstance.enemyInformation.biomeType == BiomeType.SilverbaneBay && !_ghostiePirateCanTakeDamage) return;
			
			if (enemyInstance.enemyInformation.bossName == Boss.Dracula)
			{
				if (_draculaState == DraculaState.Silhouette || _draculaState == DraculaState.BatCircle) return;
			}
			
			// Enemy applies the damage; currentHitPoints is read back afterwards to decide what
			// happens next.
			enemyInstance.EnemyTookDamage(damage, this, explosiveAttack);

			if (enemyInstance.currentHitPoints <= 0)
			{
				if (enemyInstance.enemyInformation.boss)
				{
					if (enemyInstance.enemyInformation.bossName == Boss.HogRider)
					{
						// The rider's first death is not final: CallHog refills health to the
						// hog's base value and the fight continues.
						if (_hogriderMode == 0)
						{
							CallHog();
							return;
						}
					}
					else if (enemyInstance.enemyInformation.bossName == Boss.Dracula)
					{
						// All of Dracula's registered bats die with it; entries already destroyed
						// are skipped.
						for (var i = 0; i < _draculasBats.Count; i++)
						{
							var bat = _draculasBats[i];
							if (bat != null) bat.KillThisBat();
						}
					}
					else if (enemyInstance.enemyInformation.bossName == Boss.Matriarch)
					{
						for (var i = 0; i < _matriarchBats.Count; i++)
						{
							var bat = _matriarchBats[i];
							if (bat != null) bat.KillThisBat();
						}
					}
				}

				//Hunting Grounds
				if (enemyInstance.enemyInformation.biomeMinion && enemyInstance.enemyInformation.biomeType == BiomeType.HuntingGrounds && _hogriderMode == 0)
				{
					// The first zero-health event of a Hunting Grounds biome minion switches it to
					// mode 1 instead of killing it. The next time its health reaches zero it dies.
					enemyInstance.HuntingHogMobDied();
					_hogriderMode = 1;
				}
				else
				{
					_dead = true;
					Die();
				}
			}
			else
			{
				//Check Bosses' Health
				if (enemyInstance.enemyInformation.boss)
				{
					// Dracula's thresholds are fractions of base health. Example with base 400:
					// 300 or less starts a bat circle, 200 or less starts another and makes it
					// angry, 100 or less starts a third. One hit from 310 to 150 crosses only the
					// first threshold; the next hit crosses the second.
					if (enemyInstance.enemyInformation.bossName == Boss.Dracula)
					{
						switch (_draculaPhase)
						{
							case DraculaPhase.Normal:
								//1 circle
								if (enemyInstance.currentHitPoints <= enemyInstance._baseHealth * 0.75f && _draculaHealthState == DraculaHealthState.First)
								{
									ChangeDraculaState(DraculaState.BatCircle);
									_draculaHealthState = DraculaHealthState.Second;
								}
								//2 circle
								else if (enemyInstance.currentHitPoints <= enemyInstance._baseHealth * 0.5f && _draculaHealthState == DraculaHealthState.Second)
								{
									ChangeDraculaState(DraculaState.BatCircle);
									ChangeDraculaPhase(DraculaPhase.Angry);
									_draculaHealthState = DraculaHealthState.Third;
								}
								break;
							case DraculaPhase.Angry:
								//3 circles
								if (enemyInstance.currentHitPoints <= enemyInstance._baseHealth * 0.25f && _draculaHealthState == DraculaHealthState.Third)
								{
									ChangeDraculaState(DraculaState.BatCircle);
									_draculaHealthState = DraculaHealthState.Fourth;
								}
								break;
						}
					}
					else if (enemyInstance.enemyInformation.bossName == Boss.Yeetus && enemyInstance.currentHitPoints <= enemyInstance._baseHealth / 2)
					{
						// Below half health Yeetus orbits the house and throws at it.
						_yeetusTargetIsHouse = true;
						_yeetusPivot = GameController.house.gameObject;
					}
					// Every hit on a boss that leaves it alive makes its sprite blink.
					StartCoroutine(BossBlink());
				}
			}
		}

		/// <summary>
		/// Pushes the enemy away from the hit position. Bosses and spitters are immune. The physics
		/// state is set first so the rigidbody is dynamic before the force is added.
		/// </summary>
		public void GetKnockedBack(Vector3 positionObjectColliding, int force)
		{
			if (enemyInstance.enemyInformation.boss || enemyInstance.enemyInformation.spittingEnemy) return;
			
			SetCurrentState(EnemyState.KnockedBack);

			// Multiplying by deltaTime does not change the result because the vector is
			// normalized. Zeroing y keeps the push horizontal, so a melee hit from the main
			// handler applies a flat force of 1000 away from the player.
			Vector3 direction = (transform.position - positionObjectColliding) * Time.deltaTime;
			direction.y       = 0;
			GetComponent<Rigidbody>().AddForce(direction.normalized * force, ForceMode.Force);
			_gettingKnockedBack = true;
			StartCoroutine(GettingKnockedBack());
		}

		/// <summary>
		/// After one second the body is stopped and the enemy returns to Moving, which makes it
		/// kinematic again and re-enables the agent.
		/// </summary>
		IEnumerator GettingKnockedBack()
		{
			yield return new WaitForSeconds(1.0f);
			GetComponent<Rigidbody>().velocity = Vector3.zero;
			_gettingKnockedBack = false;
			SetCurrentState(EnemyState.Moving);
		}
		
		/// <summary>
		/// The stun coroutine starts before the damage is applied, so the Stunned state is already
		/// set when TakeDamage runs.
		/// </summary>
		public void StunThisEnemy(int damage)
		{
			StartCoroutine(StunThisEnemyForXSeconds(5));
			TakeDamage(damage);
		}

		/// <summary>
		/// Stops a non-boss enemy for the given number of seconds. Returning to Moving clears
		/// isStopped and picks a new target.
		/// </summary>
		public IEnumerator StunThisEnemyForXSeconds(float seconds)
		{
			if (enemyInstance.enemyInformation.boss) yield break;

			if (enemyInstance.stunGameObject != null) enemyInstance.stunGameObject.SetActive(true);
			SetCurrentState(EnemyState.Stunned);
			_navMeshAgent.isStopped = true;
			yield return new WaitForSeconds(seconds);
			SetCurrentState(EnemyState.Moving);
			if (enemyInstance.stunGameObject != null) enemyInstance.stunGameObject.SetActive(false);
		}

		/// <summary>
		/// Public entry point that runs the scare coroutine on this component.
		/// </summary>
		public void ScareThisEnemy(float seconds, Vector3 position)
		{
			StartCoroutine(ScareThisEnemyForXSeconds(seconds, position));
		}

		/// <summary>
		/// Sends a non-boss enemy running away from the scarecrow for the given time. Ghosts that
		/// cannot yet be damaged cannot be scared either.
		/// </summary>
		public IEnumerator ScareThisEnemyForXSeconds(float seconds, Vector3 scarecrowPosition)
		{
			if (enemyInstance.enemyInformation.boss) yield break;
			if (enemyInstance.enemyInformation.biomeMinion && enemyInstance.enemyInformation.biomeType == BiomeType.SilverbaneBay && !_ghostiePirateCanTakeDamage) yield break;

			if (enemyInstance.scareGameObject != null) enemyInstance.scareGameObject.SetActive(true);
			SetCurrentState(EnemyState.Scared);
			// Example: an enemy at (0, 0, 10) with the scarecrow at the origin runs toward (0, 0,
			// 60), snapped to the NavMesh.
			GetNewRandomDestinationOnOppositeDirection(scarecrowPosition);
			yield return new WaitForSeconds(seconds);
			// If the enemy died while fleeing, it is not sent back into the Moving state.
			if (_dead) yield break;
			_navMeshAgent.velocity = Vector3.zero;
			SetCurrentState(EnemyState.Moving);
			if (enemyInstance.scareGameObject != null) enemyInstance.scareGameObject.SetActive(false);
		}

		/// <summary>
		/// Makes an enemy switch to a taunting vegetable. Bosses, running camp enemies and enemies
		/// already on that vegetable ignore it. An enemy already attacking a vegetable marked
		/// payback keeps its target.
		/// </summary>
		public void TauntThisEnemy(Vegetable.Vegetable vegetable)
		{
			if (enemyInstance.enemyInformation.boss) return;
			if (enemyInstance.enemyInformation.campEnemy && enemyInstance.enemyInformation.runAwayEnemy) return;
			if (target != null && target.gameObject == vegetable.gameObject) return;
			if (target != null)
			{
				Vegetable.Vegetable targetTrueCharacter = target.GetComponent<Vegetable.Vegetable>();
				if (targetTrueCharacter != null && targetTrueCharacter.vegetableInformation.payback) return;
			}
			
			target              = vegetable.gameObject;
			_targetIsHouse      = false;
			_targetIsForceField = false;
			_targetIsScarecrow  = false;
			SetPositionToAttack();
		}

		/// <summary>
		/// Public entry point for a timed taunt toward a plant object.
		/// </summary>
		public void TauntThisEnemy(GameObject plant, float tauntTime)
		{
			StartCoroutine(TauntEnemyThronmaw(plant, tauntTime));
		}

		/// <summary>
		/// Draws the enemy to a plant for tauntTime seconds, then restores the previous target and
		/// its flags. If there was no previous target, a fresh one is chosen instead.
		/// </summary>
		public IEnumerator TauntEnemyThronmaw(GameObject plant, float tauntTime)
		{
			if (enemyInstance.enemyInformation.boss) yield break;
			if (enemyInstance.enemyInformation.campEnemy && enemyInstance.enemyInformation.runAwayEnemy) yield break;
			
			GameObject oldTarget = null;
			if (target != null && target.gameObject == plant) yield break;
			if (target != null)
			{
				oldTarget = target;
			}
			bool oldTargetIsHouse      = _targetIsHouse;
			bool oldTargetIsForceField = _targetIsForceField;
			bool oldTargetIsScarecrow  = _targetIsScarecrow;
			
			target = plant;
			_targetIsHouse = false;
			_targetIsForceField = false;
			_targetIsScarecrow  = false;
			SetPositionToAttack();

			yield return new WaitForSeconds(tauntTime);

			if (oldTarget == null)
			{
				GetANewTarget();
			}
			else
			{
				target              = oldTarget;
				_targetIsHouse      = oldTargetIsHouse;
				_targetIsForceField = oldTargetIsForceField;
				_targetIsScarecrow  = oldTargetIsScarecrow;
				SetPositionToAttack();
			}
		}
		
		/// <summary>
		/// A scarecrow taunt replaces any target, including payback vegetables, and sets the
		/// scarecrow flag so the attack point uses the wider ring.
		/// </summary>
		public void TauntThisEnemy(Scarecrow scarecrow)
		{
			if (enemyInstance.enemyInformation.boss) return;
			if (enemyInstance.enemyInformation.campEnemy && enemyInstance.enemyInformation.runAwayEnemy) return;
			if (target != null && target.gameObject == scarecrow.gameObject) return;
			target              = scarecrow.gameObject;
			_targetIsHouse      = false;
			_targetIsForceField = false;
			_targetIsScarecrow  = true;
			SetPositionToAttack();
		}

		/// <summary>
		/// Attack loop started by the Attacking state. It stops when the state changes, the house
		/// falls, a force field breaks, or the target disappears; each pass fires one attack and
		/// waits the attack interval.
		/// </summary>
		IEnumerator DoAttack()
		{
			// Tree Ents wait until Move reports they reached their spot.
			if (enemyInstance.enemyInformation.biomeMinion && enemyInstance.enemyInformation.biomeType == BiomeType.HuntsmanGrove)
			{
				while (_treeEntCanAttack == false)
				{
					yield return new WaitForEndOfFrame();
				}
			}
			while (_currentState == EnemyState.Attacking)
			{
				//Can't attack the house if the house is already dead
				if (_targetIsHouse && GameController.house.hp <= 0)
				{
					// Writes the field directly, so OnStateChange does not run. The loop ends and
					// the enemy stops attacking the fallen house.
					_currentState = EnemyState.Dead;
					yield break;
				}

				//Can't attack the force field if the force field is already dead
				if (_targetIsForceField && target.GetComponent<ForceField>()._currentHitPoints <= 0)
				{
					// A force field with no hit points left: the enemy picks a new target and this
					// loop ends.
					GetANewTarget();
					yield break;
				}

				//Target died
				if (target == null)
				{
					// The target was destroyed, so a new one is chosen and this loop ends.
					GetANewTarget();
					yield break;
				}
				
				// Orbiting enemies circle for one more second, then stop in place to attack.
				if (enemyInstance.enemyInformation.rotateAroundTheTarget)
				{
					yield return new WaitForSeconds(1f);
					_canStartRotating    = false;
					_navMeshAgent.isStopped = true;
				}

				// Biome minions attack in their own way. Monastery Graveyard spawns a minion,
				// Snowscale Tundra throws a snowball at the player, and the listed biomes use the
				// normal attack. Any other biome does nothing in this pass.
				if (enemyInstance.enemyInformation.biomeMinion)
				{
					BiomeType thisBiomeMob = enemyInstance.enemyInformation.biomeType;
					switch (thisBiomeMob)
					{
						case BiomeType.MonasteryGraveyard:
							GameController.gameControllerBehaviour.SpawnBiomeMobMinion(transform.position, enemyInstance.enemyInformation.skullMobAttackSpawn);
							break;
						case BiomeType.SnowscaleTundra:
							GameObject yeetus = Instantiate(enemyInstance.enemyInformation.attack, transform.position + new Vector3(0, 1f, 0), Quaternion.identity);
							Vector3 pos       = GameController.player.transform.position;
							pos.y             = 1f;
							yeetus.GetComponent<YeetusSnowball>().Initialize(pos, false);
							break;
						case BiomeType.HuntsmanGrove:
						case BiomeType.GlowbugForest:
						case BiomeType.SouthernBarrens:
						case BiomeType.HuntingGrounds:
						case BiomeType.SilverbaneBay:
							PerformAttack();
							break;
					}
				}
				else PerformAttack();

				// The wait between attacks is the reciprocal of attackPerSecond.
				float attackTime = 1 / enemyInstance.enemyInformation.attackPerSecond;
				yield return new WaitForSeconds(attackTime);
				// Orbiting enemies resume circling after each attack.
				if (enemyInstance.enemyInformation.rotateAroundTheTarget == true)
				{
					_Animator.SetBool("Attack", false);
					_canStartRotating = true;
					_navMeshAgent.isStopped = false;
				}
				else
				{
					_Animator.SetBool("Attack", false);
				}
				

			}
		}

		/// <summary>
		/// Spawns the configured attack at the shoot point and passes it the current target and
		/// target-kind flags. The vegetable field is null when the target has no Vegetable
		/// component.
		/// </summary>
		void PerformAttack()
		{
			_Animator.SetBool("Attack", true);
				var attack = Instantiate(enemyInstance.enemyInformation.attack, enemyInstance.shootPoint.transform.position,
					Quaternion.identity);
				EnemyAttack enemyAttack    = attack.GetComponent<EnemyAttack>();
				enemyAttack.vegetable          = target.GetComponent<Vegetable.Vegetable>();
				enemyAttack.targetIsHouse      = _targetIsHouse;
				enemyAttack.targetIsForceField = _targetIsForceField;
				enemyAttack.targetIsScarecrow  = _targetIsScarecrow;
				enemyAttack.enemyThatAttacks   = this;
			if (_targetIsForceField) enemyAttack.forceField = target;
			if (_targetIsScarecrow) enemyAttack.scarecrow = target;

			if (enemyAttack.aoeAttack)
			{
				// For area attacks, the rotation faces the target on the ground plane. Zeroing the
				// quaternion's x and z components keeps only its turn about the vertical axis.
				var lookRotationAOE = Quaternion.LookRotation(
					(new Vector3(target.transform.position.x,
						            0, target.transform.position.z) -
					 new Vector3(attack.transform.position.x, 0, attack.transform.position.z)).normalized,
					Vector3.right);
				lookRotationAOE.x       = 0;
				lookRotationAOE.z       = 0;
				attack.transform.rotation = lookRotationAOE;
			}
		}

		/// <summary>
		/// Fires a projectile toward the player's position at that moment. Invoked every 5 seconds
		/// from Start.
		/// </summary>
		void Spit()
		{
			var bullet                       = Instantiate(enemyInstance.enemyInformation.attack, transform.position, Quaternion.identity);
			EnemyAttack attackThisEnemyHas = bullet.GetComponent<EnemyAttack>();
			attackThisEnemyHas.spitAttack  = true;
			var                         direction              = (GameController.player.transform.position - transform.position).normalized;
			attackThisEnemyHas.direction = direction;
			attackThisEnemyHas.enemyThatAttacks = this;
		}

		// This function sets enemy state and calls the change state function, main idea is to
		// not have a lot of places that the state is changed directly.
		public void SetCurrentState(EnemyState newEnemyState)
		{
			// A repeated state raises no event. Callers that need the handler to run anyway call
			// OnStateChange directly.
			if (newEnemyState == _currentState) return;
			_currentState = newEnemyState;
			OnEnemyStateChanged?.Invoke(newEnemyState);
		}

		/// <summary>
		/// Picks a random point within 100 units and snaps it to the NavMesh within 100 units. The
		/// result of SamplePosition is not checked.
		/// </summary>
		void GetNewRandomDestination()
		{
			Vector3 randomDirection = Random.insideUnitSphere * 100;
			randomDirection += transform.position;
			NavMesh.SamplePosition(randomDirection, out var navHit, 100, 1);
			var finalPosition = navHit.position;
			_navMeshAgent.SetDestination(finalPosition);
		}

		/// <summary>
		/// Stops the agent and sends it 50 units directly away from the scarecrow, snapped to the
		/// NavMesh.
		/// </summary>
		void GetNewRandomDestinationOnOppositeDirection(Vector3 scarecrowPosition)
		{
			_navMeshAgent.velocity = Vector3.zero;
			var directionVector = (transform.position - scarecrowPosition).normalized;
			NavMesh.SamplePosition(transform.position + directionVector * 50, out var navHit, 1000f, 1);
			var finalPosition = navHit.position;
			_navMeshAgent.SetDestination(finalPosition);
		}

		/// <summary>
		/// Snaps a far-away point to the nearest NavMesh location within 10000 units and paths
		/// there.
		/// </summary>
		void GetNewDestinationClosePosition(Vector3 position)
		{
			NavMesh.SamplePosition(position, out var navHit, 10000f, 1);
			var finalPosition = navHit.position;
			_navMeshAgent.SetDestination(finalPosition);
		}

		/// <summary>
		/// No indicators are shown in foggy weather; otherwise one is spawned for each player
		/// camera.
		/// </summary>
		public void SpawnIndicatorForThisEnemy()
		{
			if (GameController.currentBiome.weather.type == WeatherType.FoggyPatch) return;
			GameController.gameControllerBehaviour.SpawnEnemyIndicator(gameObject, GameController.player.playerCamera, GameController.player.playerCanvas, GameController.player, GameController.player.playerHelpPerspectiveCamera);
			if (GameController.coopPlayer != null) GameController.gameControllerBehaviour.SpawnEnemyIndicator(gameObject, GameController.coopPlayer.playerCamera, GameController.coopPlayer.playerCanvas, GameController.coopPlayer, GameController.coopPlayer.playerHelpPerspectiveCamera);
		}

		/// <summary>
		/// Projects the point three units above the enemy into each player's view. In co-op, the
		/// co-op view counts as the right half of the screen; the main player's view uses its
		/// camera's pixel size. Being visible to either player is enough.
		/// </summary>
		bool IsVisible()
		{
			var position = transform.position;

			if (GameController.coopPlayer != null)
			{
				var pos = GameController.coopPlayer.playerCamera.WorldToScreenPoint(new Vector3(position.x, 3f, position.z));
				bool visibleForCoop = true;
				// Example on a 1920-wide screen: an x of 1000 is inside the co-op half, while 900
				// is outside it.
				if (pos.x <= Screen.width / 2f) visibleForCoop = false;
				else if (pos.x >= Screen.width) visibleForCoop = false;
				else if (pos.y <= 0) visibleForCoop = false;
				else if (pos.y >= Screen.height) visibleForCoop = false;

				if (visibleForCoop) return true;
			}

			var cam = GameController.player.playerCamera;
			var pixelPos = cam.WorldToScreenPoint(new Vector3(position.x, 3f, position.z));
			if (pixelPos.x <= 0) return false;
			if (pixelPos.x >= cam.pixelWidth) return false;
			if (pixelPos.y <= 0) return false;
			if (pixelPos.y >= cam.pixelHeight) return false;
			return true;
		}

		/// <summary>
		/// Runs 15 seconds after a camp enemy is first seen: the camp is told the player failed,
		/// and the enemy vanishes.
		/// </summary>
		void CampEnemyDisappear()
		{
			if (enemyCamp != null) enemyCamp.PlayerDidntKilledEveryEnemy();
			PoofEnemy();
		}

		/// <summary>
		/// Removes the enemy with an animation. It hides the health bar, marks the enemy dead so
		/// damage is ignored, and destroys it two seconds later so the animation can play.
		/// </summary>
		public void PoofEnemy()
		{
			foreach (var enemyIndicat in enemyIndicator)
			{
				Destroy(enemyIndicat.gameObject);
			}

			_Animator.SetBool("Poof", true);
			enemyInstance.hpCanvas.gameObject.SetActive(false);
			_dead = true;
			Destroy(gameObject, 2f);
		}

		/// <summary>
		/// Sets boss facing each frame. The incoming flag is replaced by a target-based angle test,
		/// but only bosses apply it here, using BossGoingLeft on the destination. Non-boss facing
		/// is handled in Update.
		/// </summary>
		void RotateSprite(bool left)
		{
			if (_navMeshAgent.enabled == false) return;
			if (target != null)
			{
				var directionVector = target.transform.position - transform.position;
				var returnVector = Quaternion.Euler(35, 45, 0) * Vector3.forward;

				// The Vector.Angle does not return the correct value if the angle calculated is >90 and
				// therefore returns a value between 0 and 90, so we have to calculate the Angle with the cross product
				// https://docs.unity3d.com/ScriptReference/Vector3.Angle.html
				float AngleDegressBetweenTargetAndEnemy = Vector3.SignedAngle(directionVector, returnVector, Vector3.up);

				if (AngleDegressBetweenTargetAndEnemy > 0) left  = false;
				else if (AngleDegressBetweenTargetAndEnemy < 0) left = true;
			}

			if (enemyInstance.enemyInformation.boss)
			{
				// A boss that has almost arrived keeps its facing, which avoids flicker around the
				// end point.
				if (_navMeshAgent.remainingDistance < 0.5f)
				{
					return;
				}
				if (enemyInstance.bossSpriteHolder != null)
				{
					if (enemyInstance.enemyInformation.bossName == Boss.Sandrhino && !_sandrhinoIsDashing)
					{
						return;
					}

					left = BossGoingLeft(_navMeshAgent.destination);

					// Bugbug sprite goes into the wrong direction, so we have to switch left and right
					if (enemyInstance.enemyInformation.bossName == Boss.Bugbug) left = !left;
					// Yeetus and Glutton keep the facing chosen for a throw until the throw ends.
					if (enemyInstance.enemyInformation.bossName == Boss.Yeetus && _yeetusState == YeetusState.ThrowingSnowball) return;

					if (enemyInstance.enemyInformation.bossName == Boss.Glutton && _yeetusState == YeetusState.ThrowingSnowball) return;
					
					enemyInstance.bossSpriteHolder.transform.localEulerAngles = left
						                                                              ? new Vector3(-30f, 225f, 0f)
						                                                              : new Vector3(30f, 45f, 0f);
				}
			}
		}

		/// <summary>
		/// Turns the flat direction 45 degrees about the vertical axis and reads the sign of z.
		/// Example: a destination along +x gives z below 0 (not left); one along +z gives z above 0
		/// (left). A zero x or z component returns false.
		/// </summary>
		bool BossGoingLeft(Vector3 destination)
		{
			Vector3 directionVector = (destination - transform.position).normalized;
			Vector3 isometricForwardVector = Quaternion.AngleAxis(45, Vector3.up) * directionVector;

			bool left = false;
			//Top left
			if (isometricForwardVector.x < 0 && isometricForwardVector.z < 0) left = false;
			//Down Left
			else if (isometricForwardVector.x < 0 && isometricForwardVector.z > 0) left = true;
			//Top right
			else if (isometricForwardVector.x > 0 && isometricForwardVector.z < 0) left = false;
			//Down right
			else if (isometricForwardVector.x > 0 && isometricForwardVector.z > 0) left = true;

			return left;
		}

		/// <summary>
		/// Speed changes are applied 0.2 seconds later through a coroutine.
		/// </summary>
		public void SetMovementSpeed(float movementSpeed)
		{
			// Used because some change the movement on Sawblade Kai prefab
			StartCoroutine(SetMovementSpeedDelay(movementSpeed));
		}

		/// <summary>
		/// Overwrites both the live and the stored original speed, so RestoreSpeed returns to the
		/// new value.
		/// </summary>
		public IEnumerator SetMovementSpeedDelay(float movementSpeed)
		{
			yield return new WaitForSeconds(0.2f);
			_navMeshAgent.speed = movementSpeed;
			_navMeshAgentOriginalSpeed = movementSpeed;
		}

		//---------------------------------------------------------------
		// Bosses
		//Skully
		void InitializeBosses()
		{
			// Per-boss setup run from Start, followed by the HUD bar. Sandrhino and Matriarch
			// stages after the first return before the bar step, so one bar covers all stages.
			Boss bossName = enemyInstance.enemyInformation.bossName;
			switch (bossName)
			{
				case Boss.Skully:
					// Waypoints are the children of the path object in hierarchy order.
					_bossPathPoints = new List<Transform>();
					for (int i = 0; i < GameController.gameControllerBehaviour.firstBossPathPoints.transform.childCount; i++)
					{
						_bossPathPoints.Add(GameController.gameControllerBehaviour.firstBossPathPoints.transform.GetChild(i).transform);
					}

					SkullyGoToNextPoint();

					// Auto-braking is off so Skully does not slow down at each waypoint.
					_navMeshAgent.autoBraking = false;
					StartCoroutine(SpawnSkullyMinions());
					break;
				case Boss.GroveKeeper:
					StartCoroutine(GroveKeeperChangePosition());
					enemyInstance.GroveKeeperArea.SetActive(true);
					break;
				case Boss.Bugbug:
					BugBugChangePosition();
					StartCoroutine(BugBugStartAttack());
					break;
				case Boss.Sandrhino:
					// The shared Sandrhino health is initialized only if no Sandrhino is alive
					// yet, so later stages keep the remaining health.
					if (!GameController.sandrhinoIsAlive)
					{
						GameController.InitializeSandrhino(enemyInstance, enemyInstance.enemyInformation.baseHealth);
					}

					_sandrhinoMoving = StartCoroutine(SandrhinoGetNextPosition());
					if (enemyInstance.sandrhinoStage != 1) return;
					break;
				case Boss.HogRider:
					// The Hogrider starts as the rider, chasing, with a fresh dash count.
					_hogriderState = HogriderState.RiderChasing;
					_hogriderMode = 0;
					_hogDashingNumber = 0;
					break;
				case Boss.Dracula:
					// Dracula starts as a silhouette, with the bat spawner and the dash routine
					// running. The bat list is created here because AddBatToList and TakeDamage
					// both use it.
					_draculasBats = new List<DraculasBat>();

					_batCircle = null;
					_draculaHealthState = DraculaHealthState.First;
					_draculaPhase = DraculaPhase.Normal;
					_draculaState = DraculaState.Silhouette;
					GameController.SetDraculaStatues(this);
					_Animator.SetBool("DraculaFirstStance", true);
					_Animator.SetBool("DraculaStandardFloatSil", true);
					_spawnBats = StartCoroutine(SpawnDraculaBats());
					
					if(_dashAway == null) _dashAway = StartCoroutine(DashAway());
					break;
				case Boss.ElCapitan:
					// El Capitan moves by transform toward a detached helper point, and its chests
					// start spawning after 5 seconds.
					objectHelpRotation.transform.SetParent(null);
					_navMeshAgent.enabled = false;
					StartCoroutine(SpawnElCapitansChests());
					break;
				case Boss.Yeetus:
					// Yeetus first throws after 8 seconds and circles the player 70 units out at
					// 30 degrees per second, a 12-second lap.
					Invoke(nameof(ThrowSnowball), 8.0f);
					_yeetusPivot = GameController.player.gameObject;
					_yeetusState = YeetusState.Running;
					_navMeshAgent.acceleration = 200;
					_navMeshAgent.speed = 30f;
					orbitDistance = 70.0f;
					orbitDegreesPerSec = 30f;
					objectHelpRotation.transform.SetParent(null);
					break;
				case Boss.Glutton:
					// Glutton throws after 5 seconds and circles the house 130 units out at 10
					// degrees per second, a 36-second lap. It picks a new pivot every 30 seconds.
					Invoke(nameof(GluttonThrowBall), 5);
					_yeetusPivot = GameController.house.gameObject;
					_yeetusState = YeetusState.Running;
					_navMeshAgent.acceleration = 200;
					_navMeshAgent.speed = 30f;
					orbitDistance = 130;
					orbitDegreesPerSec = 10f;
					objectHelpRotation.transform.SetParent(null);
					Invoke(nameof(GluttonChangeTarget), 30f);
					break;
				case Boss.Matriarch:
					// The shared Matriarch health is initialized once. Every stage starts the
					// dash-and-act cycle.
					if (GameController.matriarchIsAlive == false)
					{
						GameController.InitializeMatriarch(enemyInstance, enemyInstance.enemyInformation.baseHealth);
					}
					
					_matriarchBats              = new List<DraculasBat>();
					if(_dashAway == null) _dashAway = StartCoroutine(Matriarch_DashAway());

					if (enemyInstance.matriarchStage != 1) return;
					break;
			}

			if (GameController.gameControllerBehaviour.bossRushExtraBosses == 0)
			{
				GameController.HUD_Controller_Player.EnableAndPopulateBossBar(enemyInstance.enemyInformation);
				if (GameController.coopPlayer != null) GameController.HUD_Controller_Coop.EnableAndPopulateBossBar(enemyInstance.enemyInformation);
			}
			else
			{
				// In a boss rush the bar slot depends on the boss number: -1 fills the first slot,
				// and 2, 3 and 4 fill the later ones. Any other number shows no bar.
				switch (enemyInstance.bossRushExtraBossNumber)
				{
					case -1:
						GameController.HUD_Controller_Player.EnableAndPopulateMultipleBossBars(enemyInstance.enemyInformation);
						if (GameController.coopPlayer != null) 
							GameController.HUD_Controller_Coop.EnableAndPopulateMultipleBossBars(enemyInstance.enemyInformation);
						break;
					case 2:
						GameController.HUD_Controller_Player.EnableAndPopulateMultipleBossBars(null, enemyInstance.enemyInformation);
						if (GameController.coopPlayer != null) 
							GameController.HUD_Controller_Coop.EnableAndPopulateMultipleBossBars(null, enemyInstance.enemyInformation);
						break;
					case 3:
						GameController.HUD_Controller_Player.EnableAndPopulateMultipleBossBars(null, null, enemyInstance.enemyInformation);
						if (GameController.coopPlayer != null) 
							GameController.HUD_Controller_Coop.EnableAndPopulateMultipleBossBars(null, null, enemyInstance.enemyInformation);
						break;
					case 4:
						GameController.HUD_Controller_Player.EnableAndPopulateMultipleBossBars(null, null, null, enemyInstance.enemyInformation);
						if (GameController.coopPlayer != null) 
							GameController.HUD_Controller_Coop.EnableAndPopulateMultipleBossBars(null, null, null, enemyInstance.enemyInformation);
						break;
				}
			}
		}

		/// <summary>
		/// Sends Skully to the current waypoint and advances the index. With 4 points, index 3
		/// wraps to 0. An empty list leaves the destination unchanged.
		/// </summary>
		void SkullyGoToNextPoint()
		{
			if (_bossPathPoints.Count == 0) return;
			_navMeshAgent.destination = _bossPathPoints[_bossDestinationPoint].position;
			_bossDestinationPoint        = (_bossDestinationPoint + 1) % _bossPathPoints.Count;
		}

		/// <summary>
		/// Spawns one minion every 3.5 seconds, or every 2 while enraged, starting after 1 second
		/// and ending at death.
		/// </summary>
		IEnumerator SpawnSkullyMinions()
		{
			yield return new WaitForSeconds(1f);
			while (_dead == false)
			{
				GameController.gameControllerBehaviour.SpawnBossMinion(transform.position, enemyInstance.enemyInformation.bossMinions[0]);
				if (enemyInstance.IsEnraged()) yield return new WaitForSeconds(2f);
				else yield return new WaitForSeconds(3.5f);
			}
		}

		/// <summary>
		/// The first burrow-and-attack comes after 14 seconds, then one every 12 seconds, or every
		/// 9 while enraged.
		/// </summary>
		IEnumerator GroveKeeperChangePosition()
		{
			yield return new WaitForSeconds(14f);
			while (_dead == false)
			{
				//Attack
				StartCoroutine(GroveKeeperStartAttack());

				if (enemyInstance.IsEnraged())
				{
					yield return new WaitForSeconds(9);
				}
				else yield return new WaitForSeconds(12);
			}
		}

		/// <summary>
		/// Burrows, surfaces elsewhere and attacks. The collider is off while burrowed, the boss
		/// warps 150 to 250 units from the house, the collider returns a second later, and the root
		/// attack fires 3 seconds after that unless the boss died.
		/// </summary>
		IEnumerator GroveKeeperStartAttack()
		{
			//Get right
			GetComponent<BoxCollider>().enabled = false;
			_Animator.SetBool("BackToGround", true);
			yield return new WaitForSeconds(2f);
			enemyInstance.GroveKeeperArea.SetActive(false);
			_Animator.SetBool("BackToGround", false);
			//Change position
			Vector3 randomPosition = GameController.GetRandomPointAroundHouse(Random.Range(150f, 250f));
			_navMeshAgent.Warp(randomPosition);
			enemyInstance.GroveKeeperArea.SetActive(true);
			yield return new WaitForSeconds(1f);
			GetComponent<BoxCollider>().enabled = true;
			yield return new WaitForSeconds(3f);
			if (_currentState == EnemyState.Dead) yield break;
			GetComponent<GroveKeeperAttack>().StartNewRoot(transform.position);
		}

		/// <summary>
		/// Flies Bugbug to a random point 100 to 200 units from the house and lets BugBugAttack
		/// track the flight. While enraged, the agent speed is set to twice the original once.
		/// </summary>
		public void BugBugChangePosition()
		{
			if (_currentState == EnemyState.Dead) return;
			
			if (enemyInstance.IsEnraged())
			{
				// Magic number is fine, since its enough that enraged has different speed
				if (Math.Abs(_navMeshAgent.speed - _navMeshAgentOriginalSpeed * 2) > 0.1f)
				{
					_navMeshAgent.speed = _navMeshAgentOriginalSpeed * 2;
				}
			}
			
			_Animator.SetBool("BugFly", true);
			_Animator.SetBool("BugLand", false);
			_Animator.SetBool("BugEgg", false);
			
			
			BugBugAttack bugBugAttack = GetComponent<BugBugAttack>();
			Vector3 randomPosition = GameController.GetRandomPointAroundHouse(Random.Range(100f, 200f));
			_navMeshAgent.SetDestination(randomPosition);
			StartCoroutine(bugBugAttack.IsMoving());
		}

		/// <summary>
		/// Checks every frame whether Bugbug has landed and BugBugAttack allows an attack, until
		/// death.
		/// </summary>
		IEnumerator BugBugStartAttack()
		{
			var bugBugAttack = GetComponent<BugBugAttack>();
			while (_currentState != EnemyState.Dead)
			{
				if (_navMeshAgent.remainingDistance < 0.2f && bugBugAttack.canAttack) StartCoroutine(bugBugAttack.DoAttack());
				yield return new WaitForEndOfFrame();
			}
		}

		/// <summary>
		/// Plans one Sandrhino dash. It waits 1 second and aims at a random vegetable, or the
		/// player if none is alive, turned by up to 20 degrees either way. It faces that way, waits
		/// another second, then dashes dashDistance units and clears its handle.
		/// </summary>
		IEnumerator SandrhinoGetNextPosition()
		{
			_Animator.SetBool("Dash", false);
			yield return new WaitForSeconds(1.0f);
			target = GameController.HasVegetablesAlive() ? GameController.GetRandomVegetable().gameObject : GameController.player.gameObject;
			var directionToTarget = (target.transform.position - transform.position).normalized;

			Vector3 perpendicularDirection = Quaternion.AngleAxis(Random.Range(-20f, 20f), Vector3.up) * directionToTarget;
			// Example: standing at the origin, aiming along +z, a jitter of 0 and a dashDistance
			// of 50 give a destination of (0, 0, 50).
			Vector3 newDestination         = transform.position + perpendicularDirection * enemyInstance.enemyInformation.dashDistance;

			var left = BossGoingLeft(newDestination);
			enemyInstance.bossSpriteHolder.transform.localEulerAngles = left
				                                                              ? new Vector3(-30f, 225f, 0f)
				                                                              : new Vector3(30f, 45f, 0f);
			yield return new WaitForSeconds(1.0f);
			_Animator.SetBool("Dash", true);

			// Area mask -1 allows every NavMesh area. If sampling fails, the destination is left
			// unchanged.
			if (NavMesh.SamplePosition(newDestination, out var hit, 1000, -1)) _navMeshAgent.SetDestination(hit.position);
			_sandrhinoMoving = null;
			_sandrhinoIsDashing = true;
		}

		/// <summary>
		/// Chases a point offset from the player. Example: radiusHogrider 20 and the player at
		/// (100, 0, 100) give (80, 0, 90).
		/// </summary>
		void RiderGetNextPosition()
		{
			Vector3 offset    = new Vector3(enemyInstance.enemyInformation.radiusHogrider, 0, enemyInstance.enemyInformation.radiusHogrider / 2);
			Vector3 positionTo = GameController.player.transform.position - offset;

			_Animator.SetBool("PlayHorn", false);
			_Animator.SetBool("Dash",     true);

			if (NavMesh.SamplePosition((positionTo), out var hit, 1000, -1))
			{
				_navMeshAgent.SetDestination(hit.position);
				// Draws the path line in the editor's scene view and leaves it there.
				Debug.DrawLine(transform.position, hit.position, Color.red, Mathf.Infinity);
			}
		}

		void HogGetNextPosition()
		{
			Vector3 offset    = new Vector3(enemyInstance.enemyInformation.radiusHogrider, 0, enemyInstance.enemyInformation.radiusHogrider / 2);
			Vector3 positionTo = GameController.player.transform.position - offset;

			_Animator.SetBool("HogPlayHorn", false);
			_Animator.SetBool("HogDash",     true);

			if (NavMesh.SamplePosition((positionTo), out var hit, 1000, -1))
			{
				_navMeshAgent.SetDestination(hit.position);
				Debug.DrawLine(transform.position, hit.position, Color.red, Mathf.Infinity);
			}
		}

		/// <summary>
		/// One rider dash. It stops, plays the horn for 2 seconds, then charges to where the player
		/// stands at that moment. The third dash of a cycle also calls minions.
		/// </summary>
		IEnumerator RiderDash()
		{
			//Cancel horizontal velocity
			_navMeshAgent.velocity = Vector3.zero;

			_hogDashingNumber++;
			if (_hogDashingNumber == 3)
			{
				CallMinions();
			}

			_Animator.SetBool("Dash",     false);
			_Animator.SetBool("PlayHorn", true);
			yield return new WaitForSeconds(2);

			_Animator.SetBool("PlayHorn", false);
			_Animator.SetBool("Dash",     true);
			_hogriderState              = HogriderState.RiderDashing;

			if (NavMesh.SamplePosition((GameController.player.transform.position), out var hit, 1000, -1))
			{
				_navMeshAgent.SetDestination(hit.position);
				Debug.DrawLine(transform.position, hit.position, Color.red, Mathf.Infinity);
			}
		}

		/// <summary>
		/// One hog dash. It stops and plays the horn for 2 seconds, calls minions, then charges to
		/// the player's current position.
		/// </summary>
		IEnumerator HogDash()
		{
			//Cancel horizontal velocity
			_navMeshAgent.velocity = Vector3.zero;

			_Animator.SetBool("HogDash",     false);
			_Animator.SetBool("HogPlayHorn", true);
			yield return new WaitForSeconds(2);

			//Call minions
			CallMinions();

			_Animator.SetBool("HogPlayHorn", false);
			_Animator.SetBool("HogDash",     true);
			_hogriderState                 = HogriderState.HogDashing;

			if (NavMesh.SamplePosition((GameController.player.transform.position), out var hit, 1000, -1))
			{
				_navMeshAgent.SetDestination(hit.position);
				Debug.DrawLine(transform.position, hit.position, Color.red, Mathf.Infinity);
			}
		}

		public void CallMinions()
		{
			StartCoroutine(HogriderCallMinions());
		}

		/// <summary>
		/// Spawns minions 15 units around the boss after 1 second. Integer Random.Range excludes
		/// its maximum, so the rider form spawns 2 minions and the hog form spawns 3.
		/// </summary>
		public IEnumerator HogriderCallMinions()
		{
			//Cancel horizontal velocity
			_navMeshAgent.velocity = Vector3.zero;

			_hogriderState = HogriderState.Attacking;

			yield return new WaitForSeconds(1.0f);

			switch (_hogriderMode)
			{
				case 0: //Hog and rider
					GameController.gameControllerBehaviour.SpawnHogriderMinions(Random.Range(2, 3),
					                                                            enemyInstance.enemyInformation.bossMinions[0],
					                                                            GameController.GetRandomPointAroundThisObject(transform.position, 15,
						                                                            Vector3.zero));
					break;
				case 1: //Single
					GameController.gameControllerBehaviour.SpawnHogriderMinions(Random.Range(3, 4), enemyInstance.enemyInformation.bossMinions[0],
					                                                            GameController.GetRandomPointAroundThisObject(transform.position, 15,
						                                                            Vector3.zero));
					break;
			}
		}

		/// <summary>
		/// Turns the rider into the hog. Health is refilled to hogBaseHealth, the bar is rebuilt in
		/// this boss's slot, and the hog starts chasing.
		/// </summary>
		void CallHog()
		{
			//Animation
			_Animator.SetBool("Hog", true);

			//Change Mode
			_hogriderMode = 1;

			//Base health
			enemyInstance._baseHealth = enemyInstance.enemyInformation.hogBaseHealth;
			enemyInstance.currentHitPoints = enemyInstance.enemyInformation.hogBaseHealth;

			//Boss Bar
			if (GameController.gameControllerBehaviour.bossRushExtraBosses == 0)
			{
				GameController.HUD_Controller_Player.EnableAndPopulateBossBar(enemyInstance.enemyInformation, true);
				if (GameController.coopPlayer != null) GameController.HUD_Controller_Coop.EnableAndPopulateBossBar(enemyInstance.enemyInformation, true);
			}
			else
			{
				// The trailing bool passed to the multiple-bars call sits in the same position as
				// the slot being filled.
				switch (enemyInstance.bossRushExtraBossNumber)
				{
					case -1:
						GameController.HUD_Controller_Player.EnableAndPopulateMultipleBossBars(enemyInstance.enemyInformation, null, null, null, true);
						if (GameController.coopPlayer != null) GameController.HUD_Controller_Coop.EnableAndPopulateMultipleBossBars(enemyInstance.enemyInformation, null, null, null, true);
						break;
					case 2:
						GameController.HUD_Controller_Player.EnableAndPopulateMultipleBossBars(null, enemyInstance.enemyInformation, null, null, false, true);
						if (GameController.coopPlayer != null) GameController.HUD_Controller_Coop.EnableAndPopulateMultipleBossBars(null, enemyInstance.enemyInformation, null, null, false, true);
						break;
					case 3:
						GameController.HUD_Controller_Player.EnableAndPopulateMultipleBossBars(null, null, enemyInstance.enemyInformation, null, false, false, true);
						if (GameController.coopPlayer != null) GameController.HUD_Controller_Coop.EnableAndPopulateMultipleBossBars(null, null, enemyInstance.enemyInformation, null, false, false, true);
						break;
					case 4:
						GameController.HUD_Controller_Player.EnableAndPopulateMultipleBossBars(null, null, null, enemyInstance.enemyInformation, false, false, false, true);
						if (GameController.coopPlayer != null) 
							GameController.HUD_Controller_Coop.EnableAndPopulateMultipleBossBars(null, null, null, enemyInstance.enemyInformation, false, false, false, true);
						break;
				}
			}

			//Change Phase
			_hogriderState = HogriderState.HogChasing;
			HogGetNextPosition();
		}

		void ElCapitanOrbit()
		{
			// Rotates the helper point around the player, then pulls it at most 10 units per frame
			// toward orbitDistance on the same ray. Example: a helper 25 units out with
			// orbitDistance 10 moves to 15, then to 10.
			var pivot = GameController.player.transform.position;

			// Move the point in space
			objectHelpRotation.transform.RotateAround(pivot, Vector3.up, Time.deltaTime * orbitDegreesPerSec);

			// move the point toward the target modified by the offset 
			Vector3 desiredPoint = (objectHelpRotation.transform.position - pivot).normalized * orbitDistance + pivot;
			objectHelpRotation.transform.position =
				Vector3.MoveTowards(objectHelpRotation.transform.position, desiredPoint, 10f);

			// Move the object
			Vector3 sample = new Vector3(objectHelpRotation.transform.position.x, transform.position.y,
			                             objectHelpRotation.transform.position.z);
			// The enemy eases toward the helper point by a fraction of the gap each frame, here 3
			// × deltaTime, so its speed does not depend on the frame rate. El Capitan moves by
			// transform here because its NavMeshAgent is disabled in InitializeBosses.
			transform.position = Vector3.Lerp(transform.position, sample, 3 * Time.deltaTime);
			
		}

		/// <summary>
		/// Spawns 40 chests 80 to 200 units from the house, one every 0.1 seconds after a 5-second
		/// wait. When a point cannot be snapped to the NavMesh, a new point 100 to 250 units out is
		/// tried on the next frame; the chest is placed at the unsnapped point.
		/// </summary>
		IEnumerator SpawnElCapitansChests()
		{
			if(activeChests == null) activeChests = new List<GameObject>();
			yield return new WaitForSeconds(5.0f);

			for (var i = 0; i < NUMBER_OF_CHESTS; i++)
			{
				var mimicPrefab = enemyInstance.enemyInformation.bossMinions[0].prefabEnemy;
				Vector3 randomPoint = GameController.GetRandomPointAroundHouse(Random.Range(80.0f, 200.0f));
				
				while (true)
				{
					if (NavMesh.SamplePosition(randomPoint, out var navMeshHit, 999, 1))
					{
						break;
					}

					randomPoint = GameController.GetRandomPointAroundHouse(Random.Range(100.0f, 250.0f));
					yield return new WaitForEndOfFrame();
				}

				var chest = Instantiate(mimicPrefab, randomPoint, Quaternion.identity);
				activeChests.Add(chest);

				chest.GetComponent<ElCapitansChest>().SetElCapitan(this);
				
				yield return new WaitForSeconds(0.1f);
			}

			// Ordering by fresh Guids shuffles the list. The first 15 chests become real chests
			// and every other chest becomes an enemy.
			foreach (var randomChest in activeChests.AsEnumerable().OrderBy(n => Guid.NewGuid()).Take(15))
			{
				activeChests.First(x => x == randomChest).GetComponent<ElCapitansChest>().isARealChest = true;
			}

			foreach (var chest in activeChests)
			{
				var chestBehaviour = chest.GetComponent<ElCapitansChest>();
				if (chestBehaviour.isARealChest == false)
				{
					chestBehaviour.isAnEnemy = true;
				}
			}
		}

		/// <summary>
		/// Same helper-point orbit as El Capitan, but the agent paths to the snapped helper
		/// position. It stops while a snowball is being thrown.
		/// </summary>
		void YeetusOrbit(GameObject pivot)
		{
			if (_yeetusState != YeetusState.Running) return;
			// Move the point in space
			Vector3 pivotPosition = pivot.transform.position;
			objectHelpRotation.transform.RotateAround(pivotPosition, Vector3.up, Time.deltaTime * orbitDegreesPerSec);
			// move the point toward the target modified by the offset 
			Vector3 desiredPointObjectHelp =
				(objectHelpRotation.transform.position - pivotPosition).normalized * orbitDistance + pivotPosition;
			objectHelpRotation.transform.position =
				Vector3.MoveTowards(objectHelpRotation.transform.position, desiredPointObjectHelp, 10f);

			// Move the enemy perpendicular to the pivot
			Vector3 position = new Vector3(objectHelpRotation.transform.position.x, transform.position.y,
			                               objectHelpRotation.transform.position.z);
			NavMesh.SamplePosition(position, out var hit, 999, 1);
			_navMeshAgent.SetDestination(hit.position);
		}

		/// <summary>
		/// Stops Yeetus, plays the throw animation and throws. ThrowSnowballCoroutine then
		/// schedules the next throw, so the chain continues for the boss's lifetime.
		/// </summary>
		void ThrowSnowball()
		{
			_yeetusState = YeetusState.ThrowingSnowball;
			_navMeshAgent.isStopped = true;
			_Animator.SetBool("Snowball", true);
			StartCoroutine(ThrowSnowballCoroutine());
		}

		/// <summary>
		/// Throws at the player, or at the house once Yeetus is below half health. It resumes
		/// running after 1 second and schedules the next throw 8 seconds later, or 4 when aiming at
		/// the house.
		/// </summary>
		IEnumerator ThrowSnowballCoroutine()
		{
			var ballPosition = new Vector3(transform.position.x, 0.5f, transform.position.z);
			if (!_yeetusTargetIsHouse)
			{
				GameObject yeetus = Instantiate(yeetusSnowball, ballPosition, Quaternion.identity);
				Vector3 pos = GameController.player.transform.position;
				pos.y = 0.5f;
				yeetus.GetComponent<YeetusSnowball>().Initialize(pos, _yeetusTargetIsHouse);
				RotateYeetusOnThrow(GameController.player.transform.position);
			}
			else
			{
				GameObject yeetus = Instantiate(yeetusSnowball, ballPosition, Quaternion.identity);
				Vector3 pos = GameController.house.transform.position;
				pos.y = 0.5f;
				yeetus.GetComponent<YeetusSnowball>().Initialize(pos, _yeetusTargetIsHouse);
				RotateYeetusOnThrow(GameController.house.transform.position);
			}
			yield return new WaitForSeconds(1f);
			_Animator.SetBool("Snowball", false);
			_yeetusState = YeetusState.Running;
			_navMeshAgent.isStopped = false;
			Invoke(nameof(ThrowSnowball), (!_yeetusTargetIsHouse ? 8.0f : 4.0f));
		}

		/// <summary>
		/// Rotates the flat direction by the camera angle and flips the boss sprite when the
		/// rotated z is positive.
		/// </summary>
		void RotateYeetusOnThrow(Vector3 target)
		{
			Vector3 directionVector         = new Vector3(target.x, 0f, target.z) - new Vector3(transform.position.x, 0f, transform.position.z);
			bool    shouldBeFliped          = (Quaternion.AngleAxis(GameController.CAMERA_ANGLE, Vector3.up) * directionVector).z > 0f;
			enemyInstance.bossSpriteHolder.transform.localEulerAngles = shouldBeFliped ? new Vector3(-30f, 225f, 0f) : new Vector3(30f, 45f, 0f);
		}

		/// <summary>
		/// Same orbit as Yeetus, around Glutton's current pivot.
		/// </summary>
		void GluttonOrbit(GameObject pivot)
		{
			if (_yeetusState != YeetusState.Running) return;

			// Move the point in space
			Vector3 pivotPosition = pivot.transform.position;
			objectHelpRotation.transform.RotateAround(pivotPosition, Vector3.up, Time.deltaTime * orbitDegreesPerSec);
			// move the point toward the target modified by the offset 
			Vector3 desiredPointObjectHelp = (objectHelpRotation.transform.position - pivotPosition).normalized *
			                                 orbitDistance +
			                                 pivotPosition;
			objectHelpRotation.transform.position =
				Vector3.MoveTowards(objectHelpRotation.transform.position, desiredPointObjectHelp, 10f);

			// Move the enemy perpendicular to the pivot
			Vector3 position = new Vector3(objectHelpRotation.transform.position.x, transform.position.y, objectHelpRotation.transform.position.z);
			NavMesh.SamplePosition(position, out var hit, 999, 1);
			_navMeshAgent.SetDestination(hit.position);
		}

		void GluttonThrowBall()
		{
			_yeetusState = YeetusState.ThrowingSnowball;
			_navMeshAgent.isStopped = true;
			_Animator.SetBool("Snowball", true);
			StartCoroutine(ThrowBallCoroutine());
		}

		/// <summary>
		/// A roll from 1 to 100 aims at the house on 50 or less, an exact half; otherwise it aims
		/// at a random vegetable, falling back to the house if none exist. The next throw comes 8
		/// seconds after this one ends.
		/// </summary>
		IEnumerator ThrowBallCoroutine()
		{
			var ballPosition = new Vector3(transform.position.x, 0.5f, transform.position.z);
			var ball = Instantiate(yeetusSnowball, ballPosition, Quaternion.identity);
			var pos = GameController.house.transform.position;
			pos.y = 0.5f;
			if (Random.Range(1, 101) <= 50)
			{
				ball.GetComponent<GluttonSnowball>().Initialize(pos, true, false);
				RotateGluttonOnThrow(GameController.house.transform.position);
			}
			else
			{
				var vegetable = GameController.GetRandomVegetable();
				if(vegetable != null)
				{
					pos = vegetable.gameObject.transform.position;
					pos.y = 0.5f;
					ball.GetComponent<GluttonSnowball>().Initialize(pos, false, false);
					RotateGluttonOnThrow(pos);
				}
				else
				{
					ball.GetComponent<GluttonSnowball>().Initialize(pos, true, false);
					RotateGluttonOnThrow(GameController.house.transform.position);
				}
			}
			yield return new WaitForSeconds(1f);
			_Animator.SetBool("Snowball", false);
			_yeetusState = YeetusState.Running;
			_navMeshAgent.isStopped = false;
			Invoke(nameof(GluttonThrowBall), 8.0f);
		}

		void RotateGluttonOnThrow(Vector3 target)
		{
			var directionVector = new Vector3(target.x, 0f, target.z) - new Vector3(transform.position.x, 0f, transform.position.z);
			var shouldBeFliped = (Quaternion.AngleAxis(GameController.CAMERA_ANGLE, Vector3.up) * directionVector).z > 0f;
			enemyInstance.bossSpriteHolder.transform.localEulerAngles = shouldBeFliped ? new Vector3(-30f, 225f, 0f) : new Vector3(30f, 45f, 0f);
		}

		/// <summary>
		/// Called by a feeding minion that reached the boss. The Matriarch and Glutton each gain 5
		/// through their own Enemy method.
		/// </summary>
		public void DevourMob()
		{
			if (enemyInstance.enemyInformation.bossName == Boss.Matriarch)
			{
				enemyInstance.MatriarchDevourEnemy(5);
			}
			else
			{
				enemyInstance.GluttonRecoverHealth(5);
			}
		}

		/// <summary>
		/// Every 30 seconds Glutton picks a new pivot. With 20% chance each it circles the house at
		/// 130 units or one of four farm fields at 30 units, so listOfFarmFields needs at least
		/// four entries.
		/// </summary>
		public void GluttonChangeTarget()
		{
			int randomRate = Random.Range(1, 101);
			if (randomRate <= 20)
			{
				_yeetusPivot       = GameController.house.gameObject;
				orbitDistance      = 130;
			}
			else if (randomRate <= 40)
			{
				_yeetusPivot       = GameController.listOfFarmFields[0].gameObject;
				orbitDistance      = 30;
			}
			else if (randomRate <= 60)
			{
				_yeetusPivot       = GameController.listOfFarmFields[1].gameObject;
				orbitDistance      = 30;
			}
			else if (randomRate <= 80)
			{
				_yeetusPivot       = GameController.listOfFarmFields[2].gameObject;
				orbitDistance      = 30;
			}
			else
			{
				_yeetusPivot       = GameController.listOfFarmFields[3].gameObject;
				orbitDistance      = 30;
			}
			Invoke(nameof(GluttonChangeTarget), 30f);
		}

		/// <summary>
		/// Calls Die on every enemy on the map that runs to the boss. Iterating from the end keeps
		/// the indices valid if a Die call shortens the list.
		/// </summary>
		public void KillGluttonMobs()
		{
			for (int i = GameController.gameControllerBehaviour.enemiesOnMap.Count - 1; i >= 0; i--)
			{
				var enemy = GameController.gameControllerBehaviour.enemiesOnMap[i];
				var behaviour = enemy.GetComponent<EnemyBehaviour>();
				if (behaviour == null || behaviour.enemyInstance == null || behaviour.enemyInstance.enemyInformation == null)
				{
					continue;
				}
				if (behaviour.enemyInstance.enemyInformation.runsTowardsBoss == false)
				{
					continue;
				}
				behaviour.Die();
			}
		}

		/// <summary>
		/// Switches Dracula's form. Every switch shows the dash effect for 1 second and sets the
		/// animator pair for the current phase. Silhouette stops the dash and circle routines and
		/// ensures the bat spawner runs; Materialized starts dashing; BatCircle stops dashing and
		/// normal bats and starts the circle.
		/// </summary>
		public void ChangeDraculaState(DraculaState newState)
		{
			_draculaState = newState;
			switch (newState)
			{
				case DraculaState.Silhouette:
					dashObject.SetActive(true);
					StartCoroutine(TurnOffDashObject());
					if (_draculaPhase == DraculaPhase.Angry)
					{
						_Animator.SetBool("DraculaEvilFloatSil", true);
						_Animator.SetBool("DraculaEvilFloat", false);
					}
					else
					{
						_Animator.SetBool("DraculaStandardFloatSil", true);
						_Animator.SetBool("DraculaStandardFloat", false);
					}
					if (_batCircle != null)
					{
						StopCoroutine(_batCircle);
						_batCircle = null;
					}

					if (_dashAway != null)
					{
						StopCoroutine(_dashAway);
						_dashAway = null;
					}
					if (_spawnBatsAsCircle != null)
					{
						StopCoroutine(_spawnBatsAsCircle);
						_spawnBatsAsCircle = null;
					}

					if (_spawnBats == null)
					{
						_spawnBats = StartCoroutine(SpawnDraculaBats());
					}

					break;
				case DraculaState.Materialized:
					dashObject.SetActive(true);
					StartCoroutine(TurnOffDashObject());
					if (_draculaPhase == DraculaPhase.Angry)
					{
						_Animator.SetBool("DraculaEvilFloatSil", false);
						_Animator.SetBool("DraculaEvilFloat", true);
					}
					else
					{
						_Animator.SetBool("DraculaStandardFloatSil", false);
						_Animator.SetBool("DraculaStandardFloat", true);
					}
					if (_dashAway == null)
					{
						_dashAway = StartCoroutine(DashAway());
					}
					if (_spawnBatsAsCircle != null)
					{
						StopCoroutine(_spawnBatsAsCircle);
						_spawnBatsAsCircle = null;
					}
					break;
				case DraculaState.BatCircle:
					dashObject.SetActive(true);
					StartCoroutine(TurnOffDashObject());
					_batCircle = StartCoroutine(DraculaAsBatCircle());
					
					if (_dashAway != null)
					{
						StopCoroutine(_dashAway);
						_dashAway = null;
					}

					if (_spawnBats != null)
					{
						StopCoroutine(_spawnBats);
						_spawnBats = null;
					}

					if (_spawnBatsAsCircle == null)
					{
						_spawnBatsAsCircle = StartCoroutine(SpawnBatsAsCircle());
					}
					break;
			}
		}

		/// <summary>
		/// Entering the angry phase switches animations, starts a rainstorm that Die later undoes,
		/// and flashes the dash effect.
		/// </summary>
		void ChangeDraculaPhase(DraculaPhase newPhase)
		{
			_draculaPhase = newPhase;
			if (newPhase == DraculaPhase.Angry)
			{
				_Animator.SetBool("DraculaStandardFloat", false);
				_Animator.SetBool("DraculaEvilFloat", true);
				
				GameController.ChangeCurrentWeatherWithType(WeatherType.Rainstorm);
				
				dashObject.SetActive(true);
				StartCoroutine(TurnOffDashObject());
			}
		}

		/// <summary>
		/// Ten seconds of bat circle with a barrier up and the sprite and shadow hidden. Dracula
		/// then returns as a silhouette and the statues are reactivated.
		/// </summary>
		IEnumerator DraculaAsBatCircle()
		{
			GameController.gameControllerBehaviour.currentBiomePrefab.draculaBarrier.SetActive(true);
			//Invulnerable
			actualSprite.enabled = false;
			shadow.gameObject.SetActive(false);

			yield return new WaitForSeconds(10);

			actualSprite.enabled = true;
			shadow.gameObject.SetActive(true);
			ChangeDraculaState(DraculaState.Silhouette);
			GameController.SetDraculaStatuesState(DraculaStatueState.Active);
			GameController.gameControllerBehaviour.currentBiomePrefab.draculaBarrier.SetActive(false);
		}

		/// <summary>
		/// A bat reaching the house heals 1: always for the Matriarch, and for Dracula only in the
		/// angry phase.
		/// </summary>
		public void BatHitHouse()
		{
			if (enemyInstance.enemyInformation.bossName == Boss.Matriarch)
			{
				enemyInstance.MatriarchRecoverHealth(1);
			}
			else if (_draculaPhase == DraculaPhase.Angry)
			{
				DraculaRecoverHealth(1);
			}
		}

		void DraculaRecoverHealth(int amount)
		{
			enemyInstance.DraculaRecoverHealth(amount);
		}

		/// <summary>
		/// Every 5 seconds after a 3-second wait, Dracula plays a spawn animation and releases
		/// bats. Normally there are 3: bat 1 small and bats 2 and 3 big, with bat 3 a spirit. When
		/// angry there are 6: bats 1 and 4 small, and bats 3 and 6 spirits.
		/// </summary>
		IEnumerator SpawnDraculaBats()
		{
			yield return new WaitForSeconds(3);

			while (_dead == false)
			{
				int numberOfBats = 3;

				//Spawn animation
				if (_draculaPhase == DraculaPhase.Angry)
				{
					numberOfBats = 6;
					switch (_draculaState)
					{
						case DraculaState.Silhouette:
							_Animator.SetBool("DraculaEvilSpawnSil", true);
							StartCoroutine(ChangeBoolAnimation("DraculaEvilSpawnSil", false));
							break;
						case DraculaState.Materialized:
							_Animator.SetBool("DraculaEvilSpawn", true);
							StartCoroutine(ChangeBoolAnimation("DraculaEvilSpawn", false));
							break;
					}
				}
				else
				{
					switch (_draculaState)
					{
						case DraculaState.Silhouette:
							_Animator.SetBool("DraculaStandardSpawnSil", true);
							StartCoroutine(ChangeBoolAnimation("DraculaStandardSpawnSil", false));
							break;
						case DraculaState.Materialized:
							_Animator.SetBool("DraculaStandardSpawn", true);
							StartCoroutine(ChangeBoolAnimation("DraculaStandardSpawn", false));
							break;
					}
				}

				//Bat Spawn
				for (int i = 1; i <= numberOfBats; i++)
				{
					bool big = i != 1;

					if (_draculaPhase == DraculaPhase.Angry)
						big = i != 1 && i != 4;

					bool spirit = (i) % 3 == 0;
					bool direction;
					
					// The direction flag is false when the boss stands farther from the origin
					// along x than along z.
					if (Math.Abs(transform.position.x) > Math.Abs(transform.position.z))
						direction = false;
					else direction = true;

					GameController.gameControllerBehaviour.SpawnDraculasBats(transform.position, enemyInstance.enemyInformation.bossMinions[0], big, this,
						spirit, direction);
				}

				yield return new WaitForSeconds(5.0f);
			}
		}

		/// <summary>
		/// Resets an animator bool after 0.1 seconds, so setting it briefly acts like a trigger.
		/// </summary>
		IEnumerator ChangeBoolAnimation(string anim, bool value)
		{
			yield return new WaitForSeconds(0.1f);
			_Animator.SetBool(anim, value);
		}

		IEnumerator TurnOffDashObject()
		{
			yield return new WaitForSeconds(1.0f);
			dashObject.SetActive(false);
		}

		/// <summary>
		/// Dracula's bats and the Matriarch's bats go to separate lists, created in
		/// InitializeBosses, so each boss kills only its own bats when it dies.
		/// </summary>
		public void AddBatToList(DraculasBat bat, bool isMatriarch = false)
		{
			if (isMatriarch == false)
			{
				_draculasBats.Add(bat);
			}
			else
			{
				_matriarchBats.Add(bat);
			}
		}

		/// <summary>
		/// While materialized, Dracula shows the dash effect for 0.3 seconds, then teleports with
		/// its helper point 100 to 150 units from the house and waits 9.5 seconds. In other states
		/// it checks again each frame.
		/// </summary>
		IEnumerator DashAway()
		{
			//To avoid being in the ground at start
			yield return new WaitForSeconds(2);
			while (_dead == false)
			{
				if (_draculaState == DraculaState.Materialized)
				{
					dashObject.SetActive(true);

					yield return new WaitForSeconds(0.3f);

					//Dash Logic
					Vector3 randomPosition = GameController.GetRandomPointAroundHouse(Random.Range(100f, 150f));
					NavMesh.SamplePosition(randomPosition, out var navMeshHit, 999, 1);
					// The helper point moves with the boss so the orbit continues from the new
					// spot.
					objectHelpRotation.transform.position = navMeshHit.position;
					_navMeshAgent.Warp(navMeshHit.position);
					
					// ReSharper disable Unity.PerformanceCriticalCodeInvocation
					dashObject.SetActive(false);
					yield return new WaitForSeconds(9.5f);
				}
				else yield return new WaitForEndOfFrame();
			}
		}

		/// <summary>
		/// During a bat circle, one small bat spawns every second at a random point 100 to 150
		/// units from the house.
		/// </summary>
		IEnumerator SpawnBatsAsCircle()
		{
			yield return new WaitForSeconds(1);
			while (_draculaState == DraculaState.BatCircle)
			{
				Vector3 randomPosition = GameController.GetRandomPointAroundHouse(Random.Range(100, 150f));
				GameController.gameControllerBehaviour.SpawnDraculasBats(randomPosition, enemyInstance.enemyInformation.bossMinions[0], false, this, false, false);
				yield return new WaitForSeconds(1);
			}
		}

		/// <summary>
		/// Same helper-point orbit around the house. InitializeBosses sets no orbit values for
		/// Dracula, so it uses the component's own orbitDistance and orbitDegreesPerSec.
		/// </summary>
		void DraculaOrbit(GameObject pivot)
		{
			if (_draculaState == DraculaState.BatCircle)
				return;

			// Move the point in space
			Vector3 pivotPosition = pivot.transform.position;
			objectHelpRotation.transform.RotateAround(pivotPosition, Vector3.up, Time.deltaTime * orbitDegreesPerSec);
			// move the point toward the target modified by the offset 
			Vector3 desiredPointObjectHelp =
				(objectHelpRotation.transform.position - pivotPosition).normalized * orbitDistance + pivotPosition;
			objectHelpRotation.transform.position =
				Vector3.MoveTowards(objectHelpRotation.transform.position, desiredPointObjectHelp, 10f);

			// Move the enemy perpendicular to the pivot
			Vector3 position = new Vector3(objectHelpRotation.transform.position.x, transform.position.y,
			                               objectHelpRotation.transform.position.z);
			NavMesh.SamplePosition(position, out var hit, 999, 1);
			_navMeshAgent.SetDestination(hit.position);
		}

		// ReSharper disable Unity.PerformanceAnalysis
		IEnumerator Matriarch_DashAway()
		{
			// Every 11.3 seconds (0.3 + 1.5 + 9.5) the Matriarch flashes, teleports 100 to 150
			// units from the house, and 1.5 seconds later performs its next action.
			yield return new WaitForSeconds(2);
			while (_dead == false)
			{
				dashObject.SetActive(true);

				yield return new WaitForSeconds(0.3f);

				//Dash Logic
				Vector3 randomPosition = GameController.GetRandomPointAroundHouse(Random.Range(100f, 150f));
				NavMesh.SamplePosition(randomPosition, out var navMeshHit, 999, 1);
				objectHelpRotation.transform.position = navMeshHit.position;
				_navMeshAgent.Warp(navMeshHit.position);
					
				dashObject.SetActive(false);
				yield return new WaitForSeconds(1.5f);
				StartCoroutine(Matriarch_ExecuteAction());
				yield return new WaitForSeconds(9.5f);
			}
		}
		
		IEnumerator Matriarch_ExecuteAction()
		{
			// Chooses the action by _nextNumberOfSnaps. The first call sees 0, moves on to 1 and
			// restarts itself. The actions then run 1, 5, 2, 5, 1 and so on: roots and eggs, a mob
			// wave, snowball and glutton ball, a mob wave. Each wave remembers the previous action
			// and picks the other one next.
			switch (_nextNumberOfSnaps)
			{
				case 0:
					_previousNumberOfSnaps = 0;
					_nextNumberOfSnaps = 1;
					StartCoroutine(Matriarch_ExecuteAction());
					break;
				case 1:
					
					_previousNumberOfSnaps = 1;
					_nextNumberOfSnaps = 5;
					
					// Grovekeeper
					GetComponent<GroveKeeperAttack>().StartNewRoot(transform.position);
					
					// BugBug
					GetComponent<BugBugAttack>().SpawnEggs();
					
					// Each snap sets the Snap bool for 0.1 seconds and spawns the snap effect.
					_Animator.SetBool("Snap", true);
						SpawnSnapObject();
						yield return new WaitForSeconds(0.1f);
						_Animator.SetBool("Snap", false);
					break;
				case 2:
					
					_previousNumberOfSnaps = 2;
					_nextNumberOfSnaps = 5;
					
					// Yeetus
						_Animator.SetBool("Snap", true);
						SpawnSnapObject();
						Matriarch_ThrowSnowball();
						yield return new WaitForSeconds(0.1f);
						_Animator.SetBool("Snap", false);
						yield return new WaitForSeconds(0.4f);
						
					// Glutton
						_Animator.SetBool("Snap", true);
						SpawnSnapObject();
						Matriarch_GluttonThrowBall();
						yield return new WaitForSeconds(0.1f);
						_Animator.SetBool("Snap", false);
						break;
				case 5:
					// After roots and eggs (1) comes the throws (2); after the throws comes roots
					// and eggs.
					_nextNumberOfSnaps = _previousNumberOfSnaps == 1 ? 2 : 1;
					_previousNumberOfSnaps = 5;
					// The mob groups rotate through 0 Skully, 1 Hogrider, 2 Dracula and 3 chests.
					switch (_mobSpawn)
					{
						case 0:
							_mobSpawn = 1;
							
							// Skully Mobs:
							for (int i = 0; i < 5; i++)
							{
								_Animator.SetBool("Snap", true);
								SpawnSnapObject();
								// Five skeleton minions, half a second apart.
								GameController.gameControllerBehaviour.SpawnBossMinion(transform.position, skullyMob);
								yield return new WaitForSeconds(0.1f);
								_Animator.SetBool("Snap", false);
								yield return new WaitForSeconds(0.4f);
							}
							break;
						case 1:
							_mobSpawn = 2;
							
							// Hogrider Mobs:
							for (int i = 0; i < 5; i++)
							{
								_Animator.SetBool("Snap", true);
								SpawnSnapObject();
								// Five single hogrider minions, each within 15 units.
								GameController.gameControllerBehaviour.SpawnHogriderMinions(1, hogriderMob, GameController.GetRandomPointAroundThisObject(transform.position, 15, Vector3.zero));
								yield return new WaitForSeconds(0.1f);
								_Animator.SetBool("Snap", false);
								yield return new WaitForSeconds(0.4f);
							}
							break;
						case 2:
							_mobSpawn = 3;
							
							// Dracula Mobs:
							for (int i = 1; i <= 5; i++)
							{
								_Animator.SetBool("Snap", true);
								SpawnSnapObject();
								// Five bats using Dracula's pattern: bat 1 small and bat 3 a
								// spirit. The trailing true registers them with the Matriarch.
								bool big = i != 1;

								bool spirit = (i) % 3 == 0;
								bool direction;
					
								direction = !(Math.Abs(transform.position.x) > Math.Abs(transform.position.z));
								
								GameController.gameControllerBehaviour.SpawnDraculasBats(transform.position, draculaMob, big, this,
									spirit, direction, true);
								yield return new WaitForSeconds(0.1f);
								_Animator.SetBool("Snap", false);
								yield return new WaitForSeconds(0.4f);
							}
							break;
						case 3:
							_mobSpawn = 0;
						
							// Chest Mobs:
							for (int i = 1; i <= 5; i++)
							{
								_Animator.SetBool("Snap", true);
								SpawnSnapObject();
								var mimicPrefab = mimicsMob.prefabEnemy;
								// Five chests spawned at the boss, each marked as a Matriarch
								// enemy and switched to enemy mode 0.1 seconds later.
								var chest = Instantiate(mimicPrefab, transform.position, Quaternion.identity);

								var elCapitanChest = chest.gameObject.GetComponent<ElCapitansChest>();

								elCapitanChest.isMatriarch = true;
								elCapitanChest.isAnEnemy = true;
								
								yield return new WaitForSeconds(0.1f);
				
								elCapitanChest.ActivateEnemyMode();
								
								_Animator.SetBool("Snap", false);
								yield return new WaitForSeconds(0.4f);
							}
							break;
					}
					break;
			}
		}

		/// <summary>
		/// The snap effect follows its parent and is removed after 2 seconds.
		/// </summary>
		public void SpawnSnapObject()
		{
			var snapGameObject = Instantiate(snapObject, snapObjectParent.transform.position, Quaternion.identity);
			snapGameObject.transform.SetParent(snapObjectParent);
			Destroy(snapGameObject, 2f);
		}
		
		/// <summary>
		/// Same helper-point orbit around the house, with no pause condition.
		/// </summary>
		void Matriarch_Orbit(GameObject pivot)
		{
			// Move the point in space
			Vector3 pivotPosition = pivot.transform.position;
			objectHelpRotation.transform.RotateAround(pivotPosition, Vector3.up, Time.deltaTime * orbitDegreesPerSec);
			// move the point toward the target modified by the offset 
			Vector3 desiredPointObjectHelp =
				(objectHelpRotation.transform.position - pivotPosition).normalized * orbitDistance + pivotPosition;
			objectHelpRotation.transform.position =
				Vector3.MoveTowards(objectHelpRotation.transform.position, desiredPointObjectHelp, 10f);

			// Move the enemy perpendicular to the pivot
			Vector3 position = new Vector3(objectHelpRotation.transform.position.x, transform.position.y,
			                               objectHelpRotation.transform.position.z);
			NavMesh.SamplePosition(position, out var hit, 999, 1);
			_navMeshAgent.SetDestination(hit.position);
		}
		void Matriarch_ThrowSnowball()
		{
			_navMeshAgent.isStopped = true;
			_Animator.SetBool("Snowball", true);
			StartCoroutine(Matriarch_ThrowSnowballCoroutine());
		}
		
		/// <summary>
		/// Throws 1 second after the call, from the position captured before the wait. In rage mode
		/// it aims at the house, otherwise at the player.
		/// </summary>
		IEnumerator Matriarch_ThrowSnowballCoroutine()
		{
			var ballPosition = new Vector3(transform.position.x, 0.5f, transform.position.z);
			
			yield return new WaitForSeconds(1f);
			if (!matriarch_RageMode)
			{
				GameObject yeetus = Instantiate(matriarch_yeetusSnowball, ballPosition, Quaternion.identity);
				Vector3 pos = GameController.player.transform.position;
				pos.y = 0.5f;
				yeetus.GetComponent<YeetusSnowball>().Initialize(pos, _yeetusTargetIsHouse);
				RotateYeetusOnThrow(GameController.player.transform.position);
			}
			else
			{
				GameObject yeetus = Instantiate(matriarch_yeetusSnowball, ballPosition, Quaternion.identity);
				Vector3 pos = GameController.house.transform.position;
				pos.y = 0.5f;
				yeetus.GetComponent<YeetusSnowball>().Initialize(pos, true);
				RotateYeetusOnThrow(GameController.house.transform.position);
			}
			
			_Animator.SetBool("Snowball", false);
			_navMeshAgent.isStopped = false;
		}
		
		void Matriarch_GluttonThrowBall()
		{
			_navMeshAgent.isStopped = true;
			_Animator.SetBool("Snowball", true);
			StartCoroutine(Matriarch_ThrowBallCoroutine());
		}

		/// <summary>
		/// Throws a glutton ball at once: a half chance of aiming at the house, otherwise at a
		/// random vegetable, falling back to the house. Movement resumes 1 second later. No sprite
		/// rotation is applied.
		/// </summary>
		IEnumerator Matriarch_ThrowBallCoroutine()
		{
			var ballPosition = new Vector3(transform.position.x, 0.5f, transform.position.z);
			var ball = Instantiate(matriarch_gluttonBall, ballPosition, Quaternion.identity);
			var pos = GameController.house.transform.position;
			pos.y = 0.5f;
			if (Random.Range(1, 101) <= 50)
			{
				ball.GetComponent<GluttonSnowball>().Initialize(pos, true, true);
			}
			else
			{
				var vegetable = GameController.GetRandomVegetable();
				if(vegetable != null)
				{
					pos = vegetable.gameObject.transform.position;
					pos.y = 0.5f;
					ball.GetComponent<GluttonSnowball>().Initialize(pos, false, true);
				}
				else
				{
					ball.GetComponent<GluttonSnowball>().Initialize(pos, true, true);
				}
			}
			yield return new WaitForSeconds(1f);
			_Animator.SetBool("Snowball", false);
			_navMeshAgent.isStopped = false;
		}
		/// <summary>
		/// Switches the sprite to the Enemy's shaderGUItext shader and sorting order 1 for 0.2
		/// seconds, then back to shaderSpritesDefault and order 0.
		/// </summary>
		IEnumerator BossBlink()
		{
			_SpriteRenderer.material.shader = GetComponent<Enemy>().shaderGUItext;
			_SpriteRenderer.color           = Color.white;
			_SpriteRenderer.sortingOrder    = 1;

			yield return new WaitForSeconds(0.2f);
			
			_SpriteRenderer.material.shader = GetComponent<Enemy>().shaderSpritesDefault;
			_SpriteRenderer.color           = Color.white;
			_SpriteRenderer.sortingOrder    = 0;
		}

		/// <summary>
		/// Lets a ghost take damage and be scared, and switches its animation.
		/// </summary>
		void SetGhostieTargetable()
		{
			_Animator.SetBool("GhostTargetable", true);
			_ghostiePirateCanTakeDamage = true;
		}
		
		/// <summary>
		/// Moves the Tree Ent to a random point within 30 units of its destination, reassigns the
		/// saved destination, and allows it to move after 2 seconds.
		/// </summary>
		IEnumerator SendTreeEntToDestination()
		{
			var treeEntDestination       = _navMeshAgent.destination;
			Vector3 randomPointAroundThisObject =
				GameController.GetRandomPointAroundThisObject(_navMeshAgent.destination, 30, Vector3.zero);
			
			_navMeshAgent.Warp(randomPointAroundThisObject);
			
			_navMeshAgent.destination = treeEntDestination;

			yield return new WaitForSeconds(2f);
			
			_treeEntCanMove = true;
		}
		
		/// <summary>
		/// Fades the enemy's audio by 0.01 every 0.2 seconds, about 20 seconds from full volume;
		/// with no audio source it waits 3 seconds. The object is then deactivated.
		/// </summary>
		public IEnumerator GameOver()
		{
			if (enemyInstance.enemyAudioSource != null)
				while (enemyInstance.enemyAudioSource.volume > 0)
				{
					enemyInstance.enemyAudioSource.volume -= 0.01f;
					yield return new WaitForSeconds(0.2f);
				}
			else yield return new WaitForSeconds(3.0f);

			gameObject.SetActive(false);
		}

		/// <summary>
		/// Same helper-point orbit used by circling minions. A null pivot skips the frame.
		/// </summary>
		void EnemyRotateAroundTarget(GameObject pivot)
		{
			if(pivot == null) return;
			// Move the point in space
			Vector3 pivotPosition = pivot.transform.position;
			objectHelpRotation.transform.RotateAround(pivotPosition, Vector3.up, Time.deltaTime * orbitDegreesPerSec);
			// move the point toward the target modified by the offset 
			Vector3 desiredPointObjectHelp = (objectHelpRotation.transform.position - pivotPosition).normalized * orbitDistance + pivotPosition;
			objectHelpRotation.transform.position = Vector3.MoveTowards(objectHelpRotation.transform.position, desiredPointObjectHelp, 10f);

			// Move the enemy perpendicular to the pivot
			Vector3 position = new Vector3(objectHelpRotation.transform.position.x, transform.position.y, objectHelpRotation.transform.position.z);
			NavMesh.SamplePosition(position, out var hit, 999, 1);
			_navMeshAgent.SetDestination(hit.position);
		}
		/// <summary>
		/// Records which player locked this enemy and shows the matching ring, hiding the other.
		/// </summary>
		public void SetThisEnemyAsTarget(PlayerController playerController)
		{
			playerControllerTargetLocked = playerController;

			if (playerController.isCoopPlayer)
			{
				if (coopTargetCircle) coopTargetCircle.SetActive(true);
				if (playerTargetCircle) playerTargetCircle.SetActive(false);
			}
			else
			{
				if (coopTargetCircle) coopTargetCircle.SetActive(false);
				if (playerTargetCircle) playerTargetCircle.SetActive(true);
			}
		}

		// This function compares two UIContainers that might be the same, if they are, disable the target canvas and set the current target to null
		public void RemoveThisEnemyAsTarget(PlayerController playerController)
		{
			// Clears the lock only when the given controller holds it. Die passes the current
			// holder, so the lock is always released on death; a null argument matches when
			// nothing is locked.
			if (playerControllerTargetLocked == playerController)
			{
				playerControllerTargetLocked = null;

				if (coopTargetCircle) coopTargetCircle.SetActive(false);
				if (playerTargetCircle) playerTargetCircle.SetActive(false);
			}
		}

		/// <summary>
		/// Handles every collider tagged PlayerAttack. Each attack component is checked on its own,
		/// so one collider carrying several behaviours applies each of them. El Capitan ignores
		/// every hit, and so do ghosts that are not yet targetable.
		/// </summary>
		void OnTriggerEnter(Collider other)
		{
			if (other.gameObject.tag.Equals("PlayerAttack"))
			{
				var enemyInformation = enemyInstance.enemyInformation;
				if (enemyInformation.bossName == Boss.ElCapitan) return;
				if (enemyInformation.biomeMinion && enemyInformation.biomeType == BiomeType.SilverbaneBay && !_ghostiePirateCanTakeDamage) return;
				//Melee
				var pmab = other.GetComponent<PlayerMeleeAttackBehaviour>();
				if (pmab)
				{
					// Melee attacks knock the enemy back and remove their collider so one swing
					// hits only once.
					if (pmab.attackInformation.attackType == AttackType.Melee)
					{
						GetKnockedBack(pmab.playerThatAttacks.transform.position, 1000);
						pmab.DestroyCollider();
					}

					var damageToDeal = pmab.attackInformation.damage;
					// The two doublings stack. Example: base damage 3 with a double attack and
					// melee mastery gives 12.
					if (pmab.doubleAttack) damageToDeal *= 2;
					// If melee mastery
					if (pmab.playerThatAttacks._meleeMastery) damageToDeal *= 2;
					TakeDamage(damageToDeal);
				}

				//Ranged
				var projectile = other.GetComponent<PlayerProjectileRangedAttackBehaviour>();
				if (projectile)
				{
					var damageToDeal = projectile.attackInformation.damage;
					if (projectile.doubleDamage) damageToDeal *= 2;
					// Slow goo divides the current agent speed by 1.5 once per enemy (12 becomes
					// 8). Bosses are not slowed.
					if (projectile.slowGoo && !_withSlowGoo && !enemyInformation.boss)
					{
						_withSlowGoo              = true;
						_navMeshAgent.speed /= 1.5f;
					}

					// If ranged mastery
					if (projectile.playerThatAttacks != null && projectile.playerThatAttacks._rangedMastery) damageToDeal *= 2;

					// Sandrhino never receives the explosive flag from projectiles.
					if (enemyInformation.boss && enemyInformation.bossName == Boss.Sandrhino)
						TakeDamage(damageToDeal);
					else
						TakeDamage(damageToDeal, projectile.explodeOnHit);
					// Piercing projectiles stay alive and can hit further enemies.
					if (!projectile.piercing) Destroy(other.gameObject);
				}

				//Flamethrower
				var flamethrower = other.GetComponent<PlayerHellFireAttackBehaviour>();
				if (flamethrower)
				{
					var damageToDeal = flamethrower.attackInformation.damage;
					if (flamethrower.doubleDamage) damageToDeal *= 2;
					TakeDamage(damageToDeal);
					Destroy(other.gameObject);
				}

				// Veggie attacks
				// Bonk
				if (other.GetComponent<VegetableAttackBehaviour>())
				{
					TakeDamage(1);
					Destroy(other.gameObject);
				}

				// Dart
				if (other.GetComponent<VegetableDartAttackBehaviour>())
				{
					TakeDamage(1);
					Destroy(other.gameObject);
				}

				// AOE
				if (other.GetComponent<VegetableAOEAttackBehaviour>())
				{
					// Area veggie attacks are removed when they touch Sandrhino. Against other
					// enemies they stay and keep dealing damage.
					if (enemyInformation.boss && enemyInformation.bossName == Boss.Sandrhino)
					{
						Destroy(other.gameObject);
					}

					TakeDamage(1);
				}

				// Gooey
				var gooey = other.GetComponent<VegetableGooeyAttackBehaviour>();
				// A gooey attack reacts to its first enemy contact, before its area exists.
				if (gooey && !gooey.areaCreated) gooey.TouchedEnemy();

				//Follower
				if (other.gameObject.name.Contains("Follower"))
				{
					// Followers are recognised by object name, and only melee followers deal
					// damage.
					FollowerBehaviour follower = other.gameObject.transform.parent.GetComponent<FollowerBehaviour>();
					if (follower && follower.followerInformation.isMelee)
					{
						TakeDamage(1);
					}
				}
				// Auto Taunt Random Veggie Attacks
				if (other.gameObject.name.Contains("HitMarkerExplosive_Prefab"))
				{
					if (enemyInformation.boss && enemyInformation.bossName == Boss.Sandrhino)
					{
						Destroy(other.gameObject);
					}
					TakeDamage(1);
				}
			}
		}

		void OnCollisionEnter(Collision other)
		{
		}
		
		// ReSharper disable Unity.PerformanceAnalysis
		void OnDestroy()
		{
			// Unsubscribes from game state changes and destroys the detached helper point, which
			// is no longer a child and would otherwise stay in the scene.
			GameStateManager.Instance.OnGameStateChanged -= OnGameStateChanged;
			if (objectHelpRotation != null) Destroy(objectHelpRotation);
		}
	}


}
