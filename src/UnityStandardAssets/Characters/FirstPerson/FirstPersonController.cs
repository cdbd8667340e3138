/*
 * Moves a first-person character with a CharacterController, driven by the Run and Jump keys held
 * in InputManager's static fields. Update rotates the view, latches the jump key and detects
 * landing or walking off an edge. FixedUpdate reads the movement axes, projects the move onto the
 * ground below, applies jumping or gravity and moves the controller, then advances the footstep
 * cycle and the head-bob camera offset. Update and FixedUpdate share m_Jump, m_Jumping,
 * m_PreviouslyGrounded and m_MoveDir, so jumps and landings are noticed in whichever loop runs
 * first. Water footsteps are chosen while the character is inside a trigger tagged "Pool".
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using UnityStandardAssets.Utility;
using Random = UnityEngine.Random;
using TMPro;
namespace UnityStandardAssets.Characters.FirstPerson
{
    [RequireComponent(typeof (CharacterController))]
    [RequireComponent(typeof (AudioSource))]
    public class FirstPersonController : MonoBehaviour
    {
        /// <summary>
        /// GetInput overwrites this on every FixedUpdate from the Run key, so the serialized value
        /// only matters before the first physics step.
        /// </summary>
        [SerializeField] private bool m_IsWalking;
        [SerializeField] private float m_WalkSpeed;
        [SerializeField] private float m_RunSpeed;
        /// <summary>
        /// Scales how much the run speed adds to the step cycle, so running steps are spaced
        /// further apart in time than speed alone would give.
        /// </summary>
        [SerializeField] [Range(0f, 1f)] private float m_RunstepLenghten;
        [SerializeField] private float m_JumpSpeed;
        /// <summary>
        /// Downward speed applied while grounded, which keeps the controller pressed onto the
        /// ground.
        /// </summary>
        [SerializeField] private float m_StickToGroundForce;
        [SerializeField] private float m_GravityMultiplier;
        [SerializeField] private MouseLook m_MouseLook;
        [SerializeField] private bool m_UseFovKick;
        [SerializeField] private FOVKick m_FovKick = new FOVKick();
        [SerializeField] private bool m_UseHeadBob;
        [SerializeField] private CurveControlledBob m_HeadBob = new CurveControlledBob();
        [SerializeField] private LerpControlledBob m_JumpBob = new LerpControlledBob();
        [SerializeField] private float m_StepInterval;
        /// <summary>
        /// Both arrays need at least two clips: index 0 is never picked, and Random.Range(1, 1)
        /// returns 1, which would be out of range.
        /// </summary>
        [SerializeField] private AudioClip[] m_FootstepSounds;    // an array of footstep sounds that will be randomly selected from.
        [SerializeField] private AudioClip[] m_FootWaterSounds;
        [SerializeField] private AudioClip m_JumpSound;           // the sound played when character leaves the ground.
        [SerializeField] private AudioClip m_LandSound;           // the sound played when character touches back on ground.
        [SerializeField] private Camera m_Camera;
        /// <summary>
        /// Latched in Update and cleared only when FixedUpdate performs a grounded jump, so a press
        /// made while airborne still fires on landing.
        /// </summary>
        private bool m_Jump;
        private float m_YRotation;
        private Vector2 m_Input;
        private Vector3 m_MoveDir = Vector3.zero;
        private CharacterController m_CharacterController;
        private CollisionFlags m_CollisionFlags;
        private bool m_PreviouslyGrounded;
        private Vector3 m_OriginalCameraPosition;
        /// <summary>
        /// Grows with distance moved; a footstep plays each time it passes m_NextStep.
        /// </summary>
        private float m_StepCycle;
        private float m_NextStep;
        /// <summary>
        /// True from takeoff until landing, which tells a jump apart from walking off a ledge.
        /// </summary>
        private bool m_Jumping;
        public AudioSource m_AudioSource;
        public bool footWater;
        public Transform ObjToShake;
        public Animator anim;

        public MouseLook GetMouseLook
        {
            get { return m_MouseLook; }
        }

        private void Start()
        {
            m_CharacterController = GetComponent<CharacterController>();
            m_OriginalCameraPosition = m_Camera.transform.localPosition;
            m_FovKick.Setup(m_Camera);
            m_HeadBob.Setup(m_Camera, m_StepInterval);
            m_StepCycle = 0f;
            // m_StepCycle is 0 here, so the first footstep plays as soon as movement advances the
            // cycle.
            m_NextStep = m_StepCycle/2f;
            m_Jumping = false;
            m_MouseLook.Init(transform , m_Camera.transform);
            footWater = false;
        }
        
        void OnTriggerEnter (Collider other)
        {
            if (other.gameObject.tag == "Pool")
            {
               footWater = true;
            }
        }

        void OnTriggerExit (Collider other)
        {
            if (other.gameObject.tag == "Pool")
            {
               footWater = false;
            }
        }


        // Update is called once per frame
        private void Update()
        {
            RotateView();
            // the jump state needs to read here to make sure it is not missed
            if (!m_Jump)
            {
                // GetKeyDown is true only on the frame of the press, and FixedUpdate may not run
                // on that frame, so the press is held here until it is consumed.
                m_Jump = Input.GetKeyDown (InputManager.Jump);
            }

            // Just landed: play the landing bob and sound, and drop the accumulated fall speed.
            if (!m_PreviouslyGrounded && m_CharacterController.isGrounded)
            {
                StartCoroutine(m_JumpBob.DoBobCycle());
                PlayLandingSound();
                m_MoveDir.y = 0f;
                m_Jumping = false;
            }
            // Left the ground without jumping, so the fall starts from zero and not from the
            // downward stick force.
            if (!m_CharacterController.isGrounded && !m_Jumping && m_PreviouslyGrounded)
            {
                m_MoveDir.y = 0f;
            }

            m_PreviouslyGrounded = m_CharacterController.isGrounded;
        }


        private void PlayLandingSound()
        {
            m_AudioSource.clip = m_LandSound;
            m_AudioSource.Play();
            // Pushes the next footstep half a unit ahead so it does not play right on top of the
            // landing sound.
            m_NextStep = m_StepCycle + .5f;
        }


        private void FixedUpdate()
        {
            float speed;
            GetInput(out speed);
             Vector3 desiredMove = transform.forward*m_Input.y + transform.right*m_Input.x;

            //       get a normal for the surface that is being touched to move along it 
            RaycastHit hitInfo;
            Physics.SphereCast(transform.position, m_CharacterController.radius, Vector3.down, out hitInfo,
                               m_CharacterController.height/2f, Physics.AllLayers, QueryTriggerInteraction.Ignore);
            // Normalizing makes any nonzero input full length, so half a stick's worth of input
            // such as (0, 0.5) still moves at the full speed; zero input stays zero.
            desiredMove = Vector3.ProjectOnPlane(desiredMove, hitInfo.normal).normalized;

            m_MoveDir.x = desiredMove.x*speed;
            m_MoveDir.z = desiredMove.z*speed;


            if (m_CharacterController.isGrounded)
            {
                // Set every grounded step, which replaces any leftover fall speed.
                m_MoveDir.y = -m_StickToGroundForce;

                        
                if (m_Jump)
                {
                    m_MoveDir.y = m_JumpSpeed;
                    PlayJumpSound();
                    m_Jump = false;
                    m_Jumping = true;
                }
            }
            else
            {
                // Gravity accumulates while airborne; with gravity -9.81, a multiplier of 2 and a
                // 0.02 s step, y falls by about 0.39 each step. The x and z values are overwritten
                // above, so only y builds up.
                m_MoveDir += Physics.gravity*m_GravityMultiplier*Time.fixedDeltaTime;
            }
            // Move takes a displacement, so velocity is scaled by the step time.
            m_CollisionFlags = m_CharacterController.Move(m_MoveDir*Time.fixedDeltaTime);
            ProgressStepCycle(speed);
            UpdateCameraPosition(speed);

            m_MouseLook.UpdateCursorLock();
        }


        private void PlayJumpSound()
        {
            m_AudioSource.clip = m_JumpSound;
            m_AudioSource.Play();
        }


        private void ProgressStepCycle(float speed)
        {
            // Advances only while the controller is actually moving and some movement input is
            // held.
            if (m_CharacterController.velocity.sqrMagnitude > 0 && (m_Input.x != 0 || m_Input.y != 0))
            {
                // For example, a velocity of 5 while running at speed 5 with lengthen 0.7 adds (5
                // + 3.5) × 0.02 = 0.17 per step, so a step interval of 5 gives a footstep about
                // every 30 physics steps.
                m_StepCycle += (m_CharacterController.velocity.magnitude + (speed*(m_IsWalking ? 1f : m_RunstepLenghten)))*
                             Time.fixedDeltaTime;
            }

            if (!(m_StepCycle > m_NextStep))
            {
                return;
            }

            m_NextStep = m_StepCycle + m_StepInterval;

            PlayFootStepAudio();
        }


        private void PlayFootStepAudio()
        {
            // The step threshold has already advanced, so an airborne step is skipped and not
            // delayed.
            if (!m_CharacterController.isGrounded)
            {
                return;
            }
            if (!footWater)
            {
                            // pick & play a random footstep sound from the array,
                                       // excluding sound at index 0
                int n = Random.Range(1, m_FootstepSounds.Length);
                m_AudioSource.clip = m_FootstepSounds[n];
                m_AudioSource.PlayOneShot(m_AudioSource.clip);
                                 // move picked sound to index 0 so it's not picked next time
                m_FootstepSounds[n] = m_FootstepSounds[0];
                m_FootstepSounds[0] = m_AudioSource.clip;
            }
            else
            {
                            // pick & play a random footstep sound from the array,
                                       // excluding sound at index 0
                int n = Random.Range(1, m_FootWaterSounds.Length);
                m_AudioSource.clip = m_FootWaterSounds[n];
                m_AudioSource.PlayOneShot(m_AudioSource.clip);
                                 // move picked sound to index 0 so it's not picked next time
                m_FootWaterSounds[n] = m_FootWaterSounds[0];
                m_FootWaterSounds[0] = m_AudioSource.clip;
            }
        }


        private void UpdateCameraPosition(float speed)
        {
            Vector3 newCameraPosition;
            // With head bob off, the camera keeps whatever local position it already has.
            if (!m_UseHeadBob)
            {
                return;
            }
            if (m_CharacterController.velocity.magnitude > 0 && m_CharacterController.isGrounded)
            {
                m_Camera.transform.localPosition =
                    m_HeadBob.DoHeadBob(m_CharacterController.velocity.magnitude +
                                      (speed*(m_IsWalking ? 1f : m_RunstepLenghten)));
                newCameraPosition = m_Camera.transform.localPosition;
                // Lowers the head-bob position by the current landing-bob offset.
                newCameraPosition.y = m_Camera.transform.localPosition.y - m_JumpBob.Offset();
            }
            else
            {
                newCameraPosition = m_Camera.transform.localPosition;
                // When standing still or airborne, the height returns to the original y minus the
                // landing bob, while x and z keep their last bobbed values.
                newCameraPosition.y = m_OriginalCameraPosition.y - m_JumpBob.Offset();
            }
            m_Camera.transform.localPosition = newCameraPosition;
        }


        private void GetInput(out float speed)
        {
            // Read input
            float horizontal = CrossPlatformInputManager.GetAxis("Horizontal");
            float vertical = CrossPlatformInputManager.GetAxis("Vertical");

            bool waswalking = m_IsWalking;
            // Holding the Run key means running.
            m_IsWalking = !Input.GetKey (InputManager.Run);
            // walk/run speed is modified by a key press.
            // keep track of whether or not the character is walking or running
            
            // set the desired speed to be walking or running
            speed = m_IsWalking ? m_WalkSpeed : m_RunSpeed;
            m_Input = new Vector2(horizontal, vertical);

            // normalize input if it exceeds 1 in combined length:
            if (m_Input.sqrMagnitude > 1)
            {
                m_Input.Normalize();
            }

            // handle speed change to give an fov kick
            // only if the player is going to a run, is running and the fovkick is to be used
            if (m_IsWalking != waswalking && m_UseFovKick && m_CharacterController.velocity.sqrMagnitude > 0)
            {
                // StopAllCoroutines also stops a landing bob started in Update, not only an
                // earlier FOV kick.
                StopAllCoroutines();
                StartCoroutine(!m_IsWalking ? m_FovKick.FOVKickUp() : m_FovKick.FOVKickDown());
            }
        }


        private void RotateView()
        {
            
            m_MouseLook.LookRotation (transform, m_Camera.transform);
        }


        private void OnControllerColliderHit(ControllerColliderHit hit)
        {
            Rigidbody body = hit.collider.attachedRigidbody;
            //dont move the rigidbody if the character is on top of it
            if (m_CollisionFlags == CollisionFlags.Below)
            {
                return;
            }

            if (body == null || body.isKinematic)
            {
                return;
            }
            // The impulse is a tenth of the character's velocity, applied at the contact point, so
            // the hit body also spins.
            body.AddForceAtPosition(m_CharacterController.velocity*0.1f, hit.point, ForceMode.Impulse);
        }
    }
}
