/*
 * Holds the inventory slots and animates the inventory panel. Awake registers this component as
 * GameController.Instance.inventory, which is how pickups and items reach it, so
 * GameController.Instance must exist by then. Start loads each slot's purchase state and colors it
 * unlocked or locked. AddPickUpItem credits picked-up amounts to matching slots, and PlayAnimation
 * opens or closes the panel by moving and scaling it over a chain of one-frame AnimationLoop runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace FPSWeapons
{

    public class InventorySystem : MonoBehaviour
    {
        /// <summary>
        /// The panel moves from startPos to endPos while opening and back while closing; Speed is
        /// how fast the lerp factor grows per second.
        /// </summary>
        [Serializable]
        public class InventoryAnimation
        {
            public GameObject Obj;
            public Transform startPos;
            public Transform endPos;
            [Range(1, 10)]
            public float Speed = 5;
        }
        public List<InventoryItem> items;

        public InventoryAnimation ivAnimation;



        float lerpTime;
        /// <summary>
        /// The active state the panel is given when the animation ends.
        /// </summary>
        bool isActive;
        Vector3 startPos;
        Vector3 endPos;
        Vector3 startScale;
        Vector3 endScale;
        Coroutine animationRoutine;

        [SerializeField]
        private Color lockColor;
        public Color LockColor { get { return lockColor; } }
        [SerializeField]
        private Color unlockColor;
        public Color UnlockColor { get { return unlockColor; } }

        void Awake()
        {
            GameController.Instance.inventory = this;
        }

        void Start()
        {
            foreach (InventoryItem item in items)
            {
                if (item != null)
                {
                    // SetDetail runs first so IsPurchased reflects the stored purchase state; null
                    // entries are skipped.
                    item.SetDetail();
                    if (item.IsPurchased() || item.IsPicked())
                    {
                        item.ChangeColor(UnlockColor);
                    }
                    else
                    {
                        item.ChangeColor(LockColor);
                    }
                }
            }
        }

        /// <summary>
        /// Call it for checking purchasing item...
        /// </summary>
        /// <param name="_type"></param>
        public void AddPickUpItem(InventoryType _type, float ammount)
        {
            print("Adding to inventory...");
            for (int i = 0; i < items.Count; i++)
            {
                // Every slot of the type is credited, so duplicate slots each get the full amount.
                if (items[i] != null && items[i].itemDetail.type.Equals(_type))
                {
                    print("Added to inventory...");
                    items[i].itemDetail.isPicked = true;
                    items[i].itemDetail.ammount += ammount;
                    // The title and color are refreshed here only for slots that are not active in
                    // the hierarchy.
                    if (!items[i].gameObject.activeInHierarchy)
                    {
                        print("set unlock color...");
                        items[i].UpdateAmmount();
                        items[i].ChangeColor(UnlockColor);
                        print("Color changed...");
                    }
                }
            }
        }

        public void PlayAnimation()
        {
            // An active panel is closed: it moves from endPos back to startPos and shrinks from
            // its current scale to zero.
            if (ivAnimation.Obj.activeInHierarchy)
            {
                //moving anim
                startPos = ivAnimation.endPos.position;
                endPos = ivAnimation.startPos.position;
                startScale = ivAnimation.Obj.transform.localScale;
                endScale = Vector3.zero;

                isActive = false;
            }
            else
            {
                // An inactive panel is opened: it moves from startPos to endPos and grows from
                // zero to full size.
                isActive = true;
                startPos = ivAnimation.startPos.position;
                endPos = ivAnimation.endPos.position;
                endScale = Vector3.one;
                startScale = Vector3.zero;
            }
            lerpTime = 0;
            // Activated in both cases so the panel stays visible while it closes.
            ivAnimation.Obj.SetActive(true);
            // Restarting stops a running animation so two loops never step lerpTime together.
            if (animationRoutine != null)
            {
                StopCoroutine(animationRoutine);
            }
            animationRoutine = StartCoroutine(AnimationLoop());
        }
        /// <summary>
        /// Runs one frame and, while lerpTime is below 1, starts a fresh copy for the next frame,
        /// keeping its handle in animationRoutine so PlayAnimation can stop it.
        /// </summary>
        IEnumerator AnimationLoop()
        {
            // Speed 5 gives about 0.2 s; the loop ends once lerpTime reaches 1, where Lerp clamps
            // to endPos.
            lerpTime += Time.deltaTime * ivAnimation.Speed;

            ivAnimation.Obj.transform.position = Vector3.Lerp(startPos, endPos, lerpTime);
            ivAnimation.Obj.transform.localScale = Vector3.Lerp(startScale, endScale, lerpTime);
            yield return null;
            if (lerpTime < 1)
            {
                StopCoroutine(AnimationLoop());
                animationRoutine = StartCoroutine(AnimationLoop());
            }
            else
            {
                // Hidden at the end only when closing.
                ivAnimation.Obj.SetActive(isActive);
                StopCoroutine(AnimationLoop());
            }
        }

    }
}
