using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace FPSWeapons
{
    public class UIController : MonoBehaviour
    {
        /// <summary>
        /// Pickup icons indexed by InventoryType value; missing entries show no icon.
        /// </summary>
        public List<GameObject> icons;

        [Range(0.1f, 3)]
        public float iconMoveTime = 0.5f;

        /// <summary>
        /// Weapon objects indexed by InventoryType value.
        /// </summary>
        public List<GameObject> weapons;

        public void LoadLevel(int index)
        {
            SceneManager.LoadScene(index);
        }

        public void IconAnimation(Vector3 from, Vector3 to, int iconIndex)
        {
            if (iconIndex < 0 || iconIndex >= icons.Count || !icons[iconIndex])
            {
                return;
            }
            StartCoroutine(MoveIcon(icons[iconIndex].transform, from, to));
        }

        /// <summary>
        /// Shows the icon at from and moves it to to over iconMoveTime seconds; Lerp returns to
        /// exactly once t reaches 1, and the icon hides a frame later.
        /// </summary>
        IEnumerator MoveIcon(Transform icon, Vector3 from, Vector3 to)
        {
            icon.position = from;
            icon.gameObject.SetActive(true);
            for (float t = 0; t < 1; )
            {
                t += Time.deltaTime / iconMoveTime;
                icon.position = Vector3.Lerp(from, to, t);
                yield return null;
            }
            icon.gameObject.SetActive(false);
        }

        public void SwitchWeapon(int index)
        {
            for (int i = 0; i < weapons.Count; i++)
            {
                if (weapons[i])
                {
                    weapons[i].SetActive(i == index);
                }
            }
        }
    }
}
