/*
 * A single store entry for a weapon. Ownership is kept in PlayerPrefs under the weapon type's
 * name, with 1 meaning owned. SetDetail redraws the price or "Purchased" label, the stat bars and
 * the name from that flag and the inspector values. Show, Selected and Purchased each end by
 * calling SetDetail.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SelnoRel {
	public class WeaponDetail : MonoBehaviour {
		
			[SerializeField]
			FPSWeapons.InventoryType type;

			public int price;
			public int goldPrice;

			[SerializeField]
			string sku;

			/// <summary>
			/// Each stat runs from 0 to 100 and fills its bar as value / 100, so 75 gives 0.75.
			/// </summary>
			[Range (0, 100)] [SerializeField] int damage;
			[Range (0, 100)] [SerializeField] int fireRate;
			[Range (0, 100)] [SerializeField] int accuracy;
			[Range (0, 100)] [SerializeField] int ammo;
			[Range (0, 100)] [SerializeField] int zoom;
			[Range (0, 100)] [SerializeField] int range;

			[SerializeField]
			Text nameText;
			[SerializeField]
			Text priceText;

			[SerializeField]
			Image damageFiller;
			[SerializeField]
			Image fireRateFiller;
			[SerializeField]
			Image accuracyFiller;
			[SerializeField]
			Image ammoFiller;
			[SerializeField]
			Image zoomFiller;
			[SerializeField]
			Image rangeFiller;

			public bool isPurchased;
			public bool isDefault;
			public bool isSelected;

		void Start(){
			// A default weapon is marked owned each time the entry starts, before the first draw.
			if (isDefault) {
				PlayerPrefs.SetInt (type.ToString (), 1);
			}
			SetDetail ();
		}

		public void SetDetail(){

            HideProperties();
			// The unowned label joins the cash and gold prices, so 500 and 20 give "500$|20@".
			if (PlayerPrefs.GetInt (type.ToString (), 0).Equals (1)) {
				priceText.text = "Purchased";
				isPurchased = true;
			} else {
				isPurchased = false;
				priceText.text = price + "$|" + goldPrice + "@";
			}
			damageFiller.fillAmount = damage / 100f;
			fireRateFiller.fillAmount = fireRate / 100f;
			accuracyFiller.fillAmount = accuracy / 100f;
			ammoFiller.fillAmount = ammo / 100f;
			zoomFiller.fillAmount = zoom / 100f;
			rangeFiller.fillAmount = range / 100f;
			nameText.text = type.ToString();
		}


		public void Show(){
			SetDetail ();
		}

        void HideProperties()
        {
            // A stat below 1 hides the row holding its bar, two levels above the filler image;
            // damage has no such check, so its row stays shown.
            if(fireRate < 1)
            {
                fireRateFiller.transform.parent.parent.gameObject.SetActive(false);
            }
            else
            {
                fireRateFiller.transform.parent.parent.gameObject.SetActive(true);
            }

            if (accuracy < 1)
            {
                accuracyFiller.transform.parent.parent.gameObject.SetActive(false);
            }
            else
            {
                accuracyFiller.transform.parent.parent.gameObject.SetActive(true);
            }

            if (ammo < 1)
            {
                ammoFiller.transform.parent.parent.gameObject.SetActive(false);
            }
            else
            {
                ammoFiller.transform.parent.parent.gameObject.SetActive(true);
            }

            if (zoom < 1)
            {
                zoomFiller.transform.parent.parent.gameObject.SetActive(false);
            }
            else
            {
                zoomFiller.transform.parent.parent.gameObject.SetActive(true);
            }

            if (range < 1)
            {
                rangeFiller.transform.parent.parent.gameObject.SetActive(false);
            }
            else
            {
                rangeFiller.transform.parent.parent.gameObject.SetActive(true);
            }
        }

		public void Hide(){

		}

		public void Purchased(){
			// Saves ownership before logging and redrawing, so the label switches to "Purchased".
			// The event records the enum's hash code.
			PlayerPrefs.SetInt(type.ToString (), 1);
			AdsManager.Instance.SetEventWithParam ("Weapon Store", new System.Collections.Generic.Dictionary<string, object> () {
				{ "Buy Weapon", type.GetHashCode() },
				{type.ToString(), 1}
			});
			SetDetail ();
		}

		public void Selected(){
			isSelected = true;
			SetDetail ();
		}

		/// <summary>
		/// The localized price comes from AdsManager, looked up by this entry's sku.
		/// </summary>
		public string GetInappPrice(){
            return AdsManager.Instance.GetLocalizedPrice(sku);
		}
			
		public string getSKU(){
			return sku;
		}
	}
}
