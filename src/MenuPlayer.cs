/*
 * Shows the menu character holding the chosen weapon. Each list entry pairs an inventory type with
 * a model held by the player and a model shown in the store. Choosing a type hides every model,
 * fires the Equip trigger and, after equipTime, shows the models of the matching entries.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MenuPlayer : MonoBehaviour {

	private Animator anim;

	[SerializeField]
	private FPSWeapons.InventoryType currentWeapon;

	[System.Serializable]
	class Weapons
	{
		[SerializeField]
		string name;
		public FPSWeapons.InventoryType Type;
		public GameObject PlayerObject;
		public GameObject StoreObject;
	}

	[SerializeField]
	List<Weapons> weapons;

	[SerializeField]
	Transform nextWeaponTransform;
	[SerializeField]
	Transform prevWeaponTransform;

	[Range(0,5)]
	[SerializeField]
	float equipTime = 1;

	Coroutine equipRoutine;

	/// <summary>
	/// Re-enabling the object replays the equip for the stored weapon, so the Animator is fetched
	/// first.
	/// </summary>
	void OnEnable(){
		if (!anim) {
			anim = GetComponent<Animator> ();
		}
		ActiveGun (currentWeapon);
	}

	public void ActiveGun(FPSWeapons.InventoryType type){
		currentWeapon = type;
		// A new choice stops the equip still waiting, so only the last chosen model shows.
		if (equipRoutine != null) {
			StopCoroutine (equipRoutine);
		}
		equipRoutine = StartCoroutine (ActiveGun ());
	}

	/// <summary>
	/// Every entry whose Type matches is shown, so duplicate entries appear together; a type with
	/// no entry leaves all models hidden.
	/// </summary>
	IEnumerator ActiveGun(){
		for (int i = 0; i < weapons.Count; i++) {
			if (weapons [i].PlayerObject && weapons [i].PlayerObject.activeInHierarchy) {
				weapons [i].PlayerObject.SetActive (false);
			}
			if (weapons [i].StoreObject && weapons [i].StoreObject.activeInHierarchy) {
				weapons [i].StoreObject.SetActive (false);
			}
		}
		anim.SetTrigger ("Equip");
		yield return new WaitForSeconds (equipTime);
		for (int i = 0; i < weapons.Count; i++) {
			if (weapons [i].Type.Equals (currentWeapon)) {
				if (weapons [i].PlayerObject) {
					weapons [i].PlayerObject.SetActive (true);
				}
				if (weapons [i].StoreObject) {
					weapons [i].StoreObject.SetActive (true);
				}
			}
		}
		StopCoroutine ("ActiveGun");
	}

	void NextWeapon(){
		// GetHashCode of the enum is used as the list index, so the list order has to follow the
		// enum order; past the end, the index stays on the last entry.
		int index = currentWeapon.GetHashCode ();
		index++;
		print ("Index next:" + index);
		if (index >= weapons.Count) {
			index = weapons.Count - 1;
		}

		if (weapons [index].StoreObject)
		{
			weapons [index].StoreObject.SetActive (true);
			weapons [index].StoreObject.transform.position = nextWeaponTransform.position;
		}
	}

	void PreviousWeapon(){
		int index = currentWeapon.GetHashCode ();
		index--;
		print ("Index :" + index);
		// Below zero wraps to the last entry, so index 0 goes to Count - 1.
		if (index < 0) {
			index = weapons.Count - 1;
		}

		if (weapons [index].StoreObject)
		{
			weapons [index].StoreObject.SetActive (true);
			weapons [index].StoreObject.transform.position = prevWeaponTransform.position;
		}
	}
}
