using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace FPSWeapons
{
    [System.Serializable]
    public class CurrentAirCraft
    {
        public AircraftWeapons weapon;
        public Transform startAirbase;
        public Transform endAirbase;
        /// <summary>
        /// Its XZ position sets the approach point; the aircraft stays at the start airbase height
        /// while it flies there.
        /// </summary>
        public Transform attackTransform; //Current attack transform to bomb land point or soldier dropping point or rocket shooting  etc.
        public float Speed; // Speed for moving from initial point to prepare to attack.
        /// <summary>
        /// Soldiers dropped per attack; at 0 or below one soldier still drops, because the count is
        /// checked only after a drop.
        /// </summary>
        public int maxSoldier;
    }

    public class AircraftController: MonoBehaviour
    {
        public AircraftType type;
        AircraftWeapons aircraftWeapon;
        AudioSource audioSource;
        public HeliState currentState;
        [Header("Soldiers")]
        [Range(0, 10)]
        public float waitTime = 2; //Wait time before dropping soldier or other weapons (if needed).
        public List<Wings> wing;
        public Transform bombDropPoint;
        Quaternion landRotation;
        Vector3 targetPosition;
        Quaternion targetRotation;
        [SerializeField]
        GameObject bombPrefab;
        Coroutine attackRoutine; //The running step of the current attack, stopped when Attack is called again.

        float currentWaitTime; //Current wait time for others conditions (not soldier dropping)

        [Range(0, 10)]
        public float scaleLimit = 4; //For adjusting Rope scale for soldier dropping.
        int currentSoldier;     //Current soldier for recent dropping scenario.
        bool isDone;            //For checking all soldier dropped or not
        GameObject enemy;       //Later our current soldier character prefab .
        /// <summary>
        /// Grows and shrinks only on local Y, by ropeDropPickSpeed per frame, so the rope speed
        /// depends on frame rate.
        /// </summary>
        public Transform commandoRope; //For our rope animation. later rope will be shown where we scaling y axis .
        [Range(0, 1)]
        public float ropeDropPickSpeed = 0.1f; //Rope speed during it's attack .
        Ray ray; //1 for our raycasting 
        RaycastHit hit;  //2 for huddling our raycasting result.
        public LayerMask hitMask; //Layer mask for our raycast. Start commando dropping if raycast find our main ground to drop the soldiers.
        [Range(0, 20)]
        public float hitDistance = 5; //hit distance for our raycasthit for checking is our drop point is ready for attack or not..
        /// <summary>
        /// Stays true once the ground is hit, freezing the approach until all soldiers are out; it
        /// is reset when the aircraft leaves.
        /// </summary>
        public bool isHit; //For updating our current raycast hit if it's heat our mask or not.
        public CurrentAirCraft metaData; // Our sneak peak metadata .



        void Start()
        {
            audioSource = gameObject.GetComponent<AudioSource>();
            if (audioSource)
            {

            }
        }
        /// <summary>
        /// Call it for entering this aircraft into battle...
        /// </summary>
        public void Attack()
        {

            aircraftWeapon = metaData.weapon;
            SetTarget();
            switch (aircraftWeapon)
            {
                case AircraftWeapons.None:
                    break;

                case AircraftWeapons.BOMBER:
                    if (attackRoutine != null)
                        StopCoroutine(attackRoutine);
                    attackRoutine = StartCoroutine(BomberController());
                    break;

                case AircraftWeapons.ROCKET:
                    break;

                case AircraftWeapons.Soldiers:
                    if (attackRoutine != null)
                        StopCoroutine(attackRoutine);
                    attackRoutine = StartCoroutine(SoldierController());
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Call it for setting targets before entering for attack...
        /// </summary>
        void SetTarget()
        {
            targetPosition = metaData.attackTransform.position;
            // Holds the start airbase altitude, so the approach is level and the aircraft never
            // descends to the attack point.
            targetPosition = new Vector3(targetPosition.x, metaData.startAirbase.position.y, targetPosition.z);

            Vector3 direction = (metaData.attackTransform.position - metaData.startAirbase.position).normalized;
            // Faces from the start airbase toward the attack point, computed once per Attack, so
            // it ignores where the aircraft is now.
            targetRotation = Quaternion.LookRotation(direction);

        }

        /// <summary>
        /// Aircraft's bomber controller...
        /// </summary>
        /// <returns></returns>
        IEnumerator BomberController()
        {
            switch (currentState)
            {
                case HeliState.None:
                    //First state.
                    currentState = HeliState.RunWay;
                    break;

                case HeliState.RunWay:

                    transform.position = metaData.startAirbase.position;
                    currentState = HeliState.Fly;

                    break;

                case HeliState.Fly:
                    WingsRotation();

                    // Dividing by distance makes each step about Speed*deltaTime world units, a
                    // near-constant speed instead of an ease-out.
                    transform.position = Vector3.Lerp(transform.position, targetPosition, (Time.deltaTime / Vector3.Distance(transform.position, targetPosition)) * metaData.Speed);
                    transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * ((metaData.Speed) / 2));

                    // Exact equality; the state moves on only when the lerp lands on the target,
                    // which happens once the step fraction reaches 1.
                    if (transform.position.Equals(targetPosition))
                    {
                        currentState = HeliState.Attack;
                    }
                    break;

                case HeliState.Attack:

                    // bombPrefab is set by the scene through its serialized field.
                    GameObject bomb = Instantiate(bombPrefab, bombDropPoint.position, bombDropPoint.rotation);
                    Rigidbody rig = bomb.GetComponent<Rigidbody>();
                    if (rig)
                    {
                        // Adds 15 units/s instantly, ignoring mass, along the bomb's forward axis.
                        rig.AddForce(rig.transform.forward * 15, ForceMode.VelocityChange);
                    }
                    // Taken once at release so the return heading toward the end airbase stays
                    // fixed.
                    landRotation = Quaternion.LookRotation((metaData.endAirbase.position - transform.position).normalized);
                    currentState = HeliState.Land;
                    break;

                case HeliState.Land:
                    WingsRotation();
                    transform.position = Vector3.Lerp(transform.position, metaData.endAirbase.transform.position, (Time.deltaTime / Vector3.Distance(transform.position, metaData.endAirbase.transform.position)) * metaData.Speed);
                    transform.rotation = Quaternion.Slerp(transform.rotation, landRotation, Time.deltaTime);
                    if (transform.position.Equals(metaData.endAirbase.position))
                    {
                        currentState = HeliState.None;
                        // currentState goes back to None first, so a reactivated aircraft starts a
                        // fresh run when Attack is called.
                        gameObject.SetActive(false);
                    }
                    break;

            }
            yield return null;
            StopCoroutine("BomberController");
            if (!currentState.Equals(HeliState.None))
            {

                StopCoroutine("BomberController");
                attackRoutine = StartCoroutine(BomberController());
            }
        }



        /// <summary>
        /// Aircraft's soldier controller...
        /// </summary>
        /// <returns></returns>
        IEnumerator SoldierController()
        {
            switch (currentState)
            {
                case HeliState.None:
                    //First state.
                    currentState = HeliState.RunWay;
                    break;

                case HeliState.RunWay:

                    transform.position = metaData.startAirbase.position;
                    currentState = HeliState.Fly;

                    break;

                case HeliState.Fly:
                    WingsRotation();

                    // Beyond 6 units the aircraft eases out by a fraction of deltaTime per frame;
                    // within 6 it moves at near-constant speed so it can reach the point exactly.
                    if (Vector3.Distance(transform.position, targetPosition) > 6)
                        transform.position = Vector3.Lerp(transform.position, targetPosition, Time.deltaTime);
                    else
                        transform.position = Vector3.Lerp(transform.position, targetPosition, (Time.deltaTime / Vector3.Distance(transform.position, targetPosition)) * metaData.Speed);

                    transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * ((metaData.Speed) / 2));

                    if (transform.position == targetPosition)
                    {
                        // The first soldier waits waitTime after arrival; each drop pushes the
                        // next by the same amount.
                        currentWaitTime = Time.time + waitTime;
                        currentState = HeliState.Attack;
                    }
                    break;

                case HeliState.Attack:
                    WingsRotation();

                    /*Scaling rope for dropping  */
                    if (commandoRope.transform.localScale.y < scaleLimit)
                    {
                        commandoRope.transform.localScale += new Vector3(0, ropeDropPickSpeed, 0);
                    }

                    /* Check hit or not for dropping commando .*/
                    if (!isHit)
                    {
                        isHit = RayCastHit();
                        // Drifts toward the real attack point at half speed until the raycast
                        // finds ground within hitDistance.
                        transform.position = Vector3.Lerp(transform.position, metaData.attackTransform.position, (Time.deltaTime / Vector3.Distance(transform.position, metaData.attackTransform.position)) * ((metaData.Speed) / 2));
                        transform.rotation = Quaternion.Slerp(transform.rotation, metaData.attackTransform.rotation, Time.deltaTime * ((metaData.Speed) / 20));
                    }

                    /*Check for soldier dropping .*/
                    else if (Time.time > currentWaitTime && !isDone)
                    { 
                        // Spawns at the rope tip; the pooled SpecialEnemy's OnEnable starts its
                        // fall.
                        enemy = PoolingManager.Instance.getPoolPrefab(PoolObjectType.SpecialEnemy,commandoRope.position,commandoRope.rotation); 
                        enemy.SetActive(true);
                        currentWaitTime = Time.time + waitTime;
                        print("solder " + currentSoldier);
                        currentSoldier += 1;
                        // Checked after the increment, so exactly maxSoldier soldiers drop when it
                        // is at least 1.
                        if (currentSoldier >= metaData.maxSoldier) //If current soldiers equals with init dropping soldiers then mark it as done.
                        {
                            isDone = true;
                        }
                    }
                    else if (isDone && Time.time > currentWaitTime) //If all soldiers dropped then go back with ending current state.
                    {
                        // Resets the drop counters so the next Attack starts from zero soldiers.
                        currentSoldier = 0;
                        isDone = false;
                        isHit = false;
                        landRotation = Quaternion.LookRotation((metaData.endAirbase.position - transform.position).normalized);
                        currentState = HeliState.Land;
                    }
                    break;

                case HeliState.Land:
                    // Can end slightly below zero, since the step is fixed and not clamped.
                    if (commandoRope.transform.localScale.y > 0)
                    {
                        commandoRope.transform.localScale -= new Vector3(0, ropeDropPickSpeed, 0);
                    }

                    WingsRotation();
                    transform.position = Vector3.Lerp(transform.position, metaData.endAirbase.transform.position, (Time.deltaTime / Vector3.Distance(transform.position, metaData.endAirbase.transform.position)) * ((metaData.Speed) / 2));
                    transform.rotation = Quaternion.Slerp(transform.rotation, landRotation, Time.deltaTime);
                    if (transform.position == metaData.endAirbase.position)
                    {
                        currentState = HeliState.None;
                        gameObject.SetActive(false);
                    }
                    break;

            }
            yield return null;
            StopCoroutine("SoldierController");
            if (!currentState.Equals(HeliState.None))
            {
                StopCoroutine("SoldierController");
                attackRoutine = StartCoroutine(SoldierController());
            }
        }

        /// <summary>
        /// A Raycast to check where is our drop point position .
        /// </summary>
        /// <returns></returns>
        bool RayCastHit()
        {
            ray = new Ray(this.transform.position, -this.transform.up);
            if (Physics.Raycast(ray, out hit, hitDistance, hitMask))
            {
                return true;
            }
            else
                return false;
        }

        [System.Serializable]
        public class Wings
        {
            public string name = "wing";
            public Transform wingTransform;
            public Vector3 rotation;
        }

        /// <summary>
        /// The rotation of wings. Aircraft wing... :P 
        /// </summary>
        void WingsRotation()
        {
            // Wings with no transform are skipped so a partly filled list is fine.
            for (int i = 0; i < wing.Count; i++)
            {
                if (wing[i].wingTransform != null)
                {
                    wing[i].wingTransform.Rotate(wing[i].rotation * Time.deltaTime);
                }
            }
        }
    }
}
