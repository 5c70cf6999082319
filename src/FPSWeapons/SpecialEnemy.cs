using System.Collections;
using UnityEngine;
using UnityEngine.AI;
using ThirdPersonCover;
using UltimateAIPack;

namespace FPSWeapons
{
    /// <summary>
    /// Each OnEnable restarts the drop from Start, so a pooled enemy can be reused for another drop
    /// after it is re-enabled.
    /// </summary>
    public class SpecialEnemy: MonoBehaviour
    {
        [Header("Commando")]
        public MetaData metaData; //Enemy metadata for commando behavior.
        CommandoState commandoState;
        RaycastHit hit;
        Ray ray;

        enum CommandoState
        {
            Start,  //Enemy when commando start to get out.
            Fall,   //Enemy when commando falling.
            Land,   //Enemy when commado Landed on ground.
            End    // End of commando behavior for enemy.
        }

        void OnEnable()
        {
            //Gathering essencial components.
            if (!metaData.agent)
            {
                metaData.agent = gameObject.GetComponent<NavMeshAgent>();
                metaData.anim = gameObject.GetComponent<Animator>();
            }

            //Initializing commando state start.
            commandoState = CommandoState.Start;
            StopCoroutine(Commando());
            // Runs as a chain of one-frame coroutines; each call handles one state and then starts
            // the next call until the state reaches End.
            StartCoroutine(Commando());
        }

        /// <summary>
        /// Enabling and disabling extra enemy components here.
        /// </summary>
        /// <param name="isEnabled"></param> //TRUE / FALSE based on behavior state.
        void ExtraCommponents(bool isEnabled)
        {
            metaData.agent.enabled = isEnabled;
            metaData.health.enabled = isEnabled;
            metaData.ultimationAI.enabled = isEnabled;
            metaData.ultimateMotor.enabled = isEnabled;
        }

        IEnumerator Commando()
        {

            switch (commandoState)
            {
                case CommandoState.Start:
                    // Turns the AI off before the fall so the agent cannot snap or steer the body
                    // while it is moved by hand.
                    ExtraCommponents(false);
                    metaData.anim.SetLayerWeight(metaData.animatorLayerIndex, 1);
                    metaData.anim.SetBool("IsGrounded", false);
                    commandoState = CommandoState.Fall;
                    break;

                case CommandoState.Fall:
                    // Moves in local space, so a tilted enemy falls along its own down axis, not
                    // world down.
                    transform.Translate(Vector3.down * Time.deltaTime * metaData.fallingSpeed);

                    //Raycasting here for checking our commando dropping behavior .
                    ray = new Ray(transform.position, -transform.up);
                    // Probes only 0.5 units below, so landing is detected only near contact; at
                    // fallingSpeed 20 and 60 fps one step is about 0.33 units.
                    if (Physics.Raycast(ray, out hit, 0.5f, metaData.hitMask))
                    {
                        if (hit.collider) //Check collided object is valid.
                        {
                            Debug.DrawLine(transform.position, hit.point, Color.blue, 1f);
                            commandoState = CommandoState.Land;
                        }
                    }
                    break;
                case CommandoState.Land:
                    metaData.anim.SetBool("IsGrounded", true);
                    // The AI is switched back on only after the grounded flag is set, so the agent
                    // starts on the ground.
                    ExtraCommponents(true);

                    // Keeps the drop layer at full weight for 0.2 s so the landing pose can blend
                    // before the layer is turned off.
                    yield return new WaitForSeconds(0.2f);


                    metaData.anim.SetLayerWeight(metaData.animatorLayerIndex, 0);
                    commandoState = CommandoState.End;
                    break;
                case CommandoState.End:

                    break;
            }

            yield return null;
            // Stops only coroutines started by name, and none is, so the recursive StartCoroutine
            // below is what keeps the chain going.
            StopCoroutine("Commando");
            if (!commandoState.Equals(CommandoState.End))
            {
                StopCoroutine("Commando");
                StartCoroutine(Commando());
            }
        }


        [System.Serializable]
        public class MetaData
        {
            [HideInInspector]
            public NavMeshAgent agent;          //Enemy attached navmesh agent.
            [HideInInspector]
            public Animator anim;               //Enemy attached anim.
            public LayerMask hitMask;           //What raycast hit based on layer.

            [Range(1, 20)]
            public float fallingSpeed=3;    //Sets falling speed for commando dropping
            [Header("Extra Components ")]
            public UltimateAI ultimationAI; //Ultimate AI
            public UltimateMotor ultimateMotor; //Ultimate Motor 
            public CharacterHealth health; //Character Health.

            /// <summary>
            /// Must be a valid layer index in the Animator; SetLayerWeight is called with it on
            /// start and landing.
            /// </summary>
            [Range(1, 10)]
            public int animatorLayerIndex = 4; //Sets Animator Layer Index Here for Commando Dropping behavior.

        }
    }
}
