/*
 * Drives a weapon store screen that shows one weapon model and info panel at a time and lets the
 * player page between them. The buy, equip and equipped buttons reflect the saved state of the
 * weapon on show. A purchase deducts coins from HeaderFooter's total and records ownership in
 * PlayerPrefs under a per-weapon key, while equipping saves the index and passes a one-based gun
 * index to SessionManager. currentWeaponIndex is the weapon on show and previousWeaponIndex the
 * one shown before the last step. Each paging method hides the previous entries, shows the current
 * ones, then refreshes the buttons and syncs the two indices.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;
using SimpleJSON;

namespace SingleSceneTemplate
{
    public class Store : MonoBehaviour
    {
        public delegate void STButtonClick(int index);
        /// <summary>
        /// Raised by buttonClick with the clicked index; nothing is raised when it has no
        /// subscribers.
        /// </summary>
        public static event STButtonClick onSTbuttonclick;

        public void buttonClick(int index)
        {
            if (onSTbuttonclick != null)
                onSTbuttonclick(index);
        }

        public GameObject _buyButton;
        public GameObject _equipButton;
        public GameObject _equippedButton;
        public GameObject _unlockAllButton;

        public GameObject _costImage;
        public Text _costText;
        public GameObject[] _highlightedArr;
        public GameObject[] _weaponsArray;
        public GameObject[] _weaponInfo;
        public int[] gunsCost;
        public GameObject buyCanvas;
        public GameObject notEnoughCoinsCanvas;
        public GameObject gunPurchasedCanvas;

        public int equipedWeaponIndex;
        private int previousWeaponIndex;
        private int currentWeaponIndex;
        private bool isTutorial;

        public delegate void StoreBackButtonAction();

        public static event StoreBackButtonAction storeBackButtonAction;

        void Start()
        {
            // The store always opens on the first weapon, whichever weapon is equipped.
            currentWeaponIndex = 0;
            previousWeaponIndex = currentWeaponIndex;

            equipedWeaponIndex = PlayerPrefs.GetInt(Constants.KEY_EQUIPED_WEAPON, 0);

            // Weapon 0 is marked purchased on every start, so the first weapon is always owned.
            PlayerPrefs.SetInt(Constants.KEY_WEAPON_PURCHASED + currentWeaponIndex, 1);

            // Only the weapon models are all hidden here; info panels and highlights other than
            // index 0 keep their scene state.
            for (int i = 0; i < _weaponsArray.Length; i++)
            {
                _weaponsArray[i].SetActive(false);
            }

            _weaponsArray[currentWeaponIndex].SetActive(true);
            _weaponInfo[currentWeaponIndex].SetActive(true);
            _highlightedArr[currentWeaponIndex].SetActive(true);
            populateWeaponAtIndex(currentWeaponIndex);
            checkifCurrentWeaponPurchasedAndEquiped();
        }

        public void nextBackWeapon(Button btn)
        {
            SoundManager.PlayFX(SoundManager.FX.ButtonClick);

            // Any tag other than the previous-weapon tag counts as next.
            if (btn.tag.Equals(Constants.TAG_BTN_STORE_PREV_WEPN))
            {
                _weaponsArray[previousWeaponIndex].SetActive(false);
                _weaponInfo[previousWeaponIndex].SetActive(false);
                currentWeaponIndex--;
                _weaponsArray[currentWeaponIndex].SetActive(true);
                _weaponInfo[currentWeaponIndex].SetActive(true);
            }
            else
            {
                _weaponsArray[previousWeaponIndex].SetActive(false);
                _weaponInfo[previousWeaponIndex].SetActive(false);
                currentWeaponIndex++;
                _weaponsArray[currentWeaponIndex].SetActive(true);
                _weaponInfo[currentWeaponIndex].SetActive(true);
            }

            _highlightedArr[previousWeaponIndex].SetActive(false);
            _highlightedArr[currentWeaponIndex].SetActive(true);
            populateWeaponAtIndex(currentWeaponIndex);
            checkifCurrentWeaponPurchasedAndEquiped();
            // Setting previous to current last is what lets the next call hide the right entries.
            previousWeaponIndex = currentWeaponIndex;
        }

        void NextButtonClicked()
        {
            _weaponsArray[previousWeaponIndex].SetActive(false);
            _weaponInfo[previousWeaponIndex].SetActive(false);

            // previousWeaponIndex equals currentWeaponIndex after each step, so clearing the
            // current highlight before the increment turns off the one that was showing.
            _highlightedArr[currentWeaponIndex].SetActive(false);

            currentWeaponIndex += 1;
            _weaponsArray[currentWeaponIndex].SetActive(true);
            _weaponInfo[currentWeaponIndex].SetActive(true);

            _highlightedArr[currentWeaponIndex].SetActive(true);

            CommonNextPrevious();
        }

        void PreviousButtonClicked()
        {
            _weaponsArray[previousWeaponIndex].SetActive(false);
            _weaponInfo[previousWeaponIndex].SetActive(false);

            _highlightedArr[currentWeaponIndex].SetActive(false);

            currentWeaponIndex -= 1;
            _weaponsArray[currentWeaponIndex].SetActive(true);
            _weaponInfo[currentWeaponIndex].SetActive(true);

            _highlightedArr[currentWeaponIndex].SetActive(true);


            CommonNextPrevious();
        }

        void CommonNextPrevious()
        {
            populateWeaponAtIndex(currentWeaponIndex);
            checkifCurrentWeaponPurchasedAndEquiped();
            previousWeaponIndex = currentWeaponIndex;
        }

        /// <summary>
        /// Moves one step at a time through the paging methods so each intermediate weapon is
        /// hidden and the indices stay in sync. For example, going from 1 to 3 calls
        /// NextButtonClicked twice, and an equal index does nothing beyond the click sound.
        /// </summary>
        public void JumpOnRequiredGun(int index)
        {
            SoundManager.PlayFX(SoundManager.FX.ButtonClick);

            if (currentWeaponIndex > index)
            {
                //Previous
                int jumpOffset = currentWeaponIndex - index;
                for (int i = 0; i < jumpOffset; i++)
                {
                    PreviousButtonClicked();
                }
            }
            else if (currentWeaponIndex < index)
            {
                int jumpOffset = index - currentWeaponIndex;
                for (int i = 0; i < jumpOffset; i++)
                {
                    NextButtonClicked();
                }
            }

            return;
        }

        public void BuyClicked()
        {
            SoundManager.PlayFX(SoundManager.FX.ButtonClick);

            buyCanvas.SetActive(true);
        }

        public void BuyNoClicked()
        {
            SoundManager.PlayFX(SoundManager.FX.ButtonClick);

            buyCanvas.SetActive(false);
        }

        public void BuyYesClicked()
        {
            SoundManager.PlayFX(SoundManager.FX.ButtonClick);

            YesButtonData();
        }

        void YesButtonData()
        {
            // Price comes from the gunsCost array, indexed by the weapon on show.
            int cost = gunsCost[currentWeaponIndex];

            buyCanvas.SetActive(false);

            // Example: with 500 coins and a cost of 300, the weapon is recorded as owned and 200
            // coins remain. With 250 coins, nothing changes except that the not-enough-coins panel
            // appears.
            if (HeaderFooter.Instance.TotalCoins >= cost)
            {
                PlayerPrefs.SetInt(Constants.KEY_WEAPON_PURCHASED + currentWeaponIndex, 1);
                HeaderFooter.Instance.TotalCoins -= cost;
                checkifCurrentWeaponPurchasedAndEquiped();
                gunPurchasedCanvas.SetActive(true);
            }
            else
            {
                notEnoughCoinsCanvas.SetActive(true);
            }
        }

        public void OkNotEnoughCoinsClicked()
        {
            SoundManager.PlayFX(SoundManager.FX.ButtonClick);

            notEnoughCoinsCanvas.SetActive(false);
        }

        public void OkPurchasedGunClicked()
        {
            SoundManager.PlayFX(SoundManager.FX.ButtonClick);

            gunPurchasedCanvas.SetActive(false);
        }

        public void EquipButtonAction()
        {
            SoundManager.PlayFX(SoundManager.FX.ButtonClick);

            // Only updates equip state without checking ownership, relying on the Equip button
            // being shown only for owned weapons.
            equipedWeaponIndex = currentWeaponIndex;

            // SessionManager takes a one-based index, so equipping weapon 0 sets it to 1 and
            // weapon 2 sets it to 3.
            SessionManager.currentSelectedGunIndex = equipedWeaponIndex + 1;
            PlayerPrefs.SetInt(Constants.KEY_EQUIPED_WEAPON, equipedWeaponIndex);
            checkifCurrentWeaponPurchasedAndEquiped();
        }

        /// <summary>
        /// A second purchase path that prices the weapon from EconomyManager's model at the
        /// weapon's current upgrade level rather than from gunsCost. It shows no panels, plays no
        /// sound, and does nothing if coins are short.
        /// </summary>
        public void purchaseButtonAction()
        {
            WeaponModel.Weapon currentWeaponModel = EconomyManager._weaponsEconomyModels[currentWeaponIndex];

            if (HeaderFooter.Instance.TotalCoins >= currentWeaponModel.weaponAtributes[PlayerPrefManager.getUpdateIndexOfWeapon(currentWeaponIndex)].PRICE)
            {
                PlayerPrefs.SetInt(Constants.KEY_WEAPON_PURCHASED + currentWeaponIndex, 1);
                checkifCurrentWeaponPurchasedAndEquiped();
                HeaderFooter.Instance.TotalCoins -= currentWeaponModel.weaponAtributes[PlayerPrefManager.getUpdateIndexOfWeapon(currentWeaponIndex)].PRICE;
            }
        }

        void populateWeaponAtIndex(int index)
        {

        }

        /// <summary>
        /// Sets the buttons for the weapon on show: owned and equipped shows Equipped, owned but
        /// not equipped shows Equip, and not owned shows Buy with the gunsCost price. The cost
        /// image is visible only when the weapon is not owned.
        /// </summary>
        void checkifCurrentWeaponPurchasedAndEquiped()
        {
            if (PlayerPrefs.GetInt(Constants.KEY_WEAPON_PURCHASED + currentWeaponIndex, 0) == 1)
            {
                _buyButton.SetActive(false);
                if (currentWeaponIndex == equipedWeaponIndex)
                {
                    _equippedButton.SetActive(true);
                    _equipButton.SetActive(false);
                }
                else
                {
                    _equipButton.SetActive(true);
                    _equippedButton.SetActive(false);
                }

                _costImage.SetActive(false);
            }
            else
            {
                _buyButton.SetActive(true);
                _equipButton.SetActive(false);
                _equippedButton.SetActive(false);

                _costImage.SetActive(true);
                _costText.text = gunsCost[currentWeaponIndex].ToString();
            }
        }

        /// <summary>
        /// Marks weapons 0 through 3 as owned. The direct button changes below are then overridden
        /// by the refresh, which shows Equipped instead of Equip when the weapon on show is the
        /// equipped one.
        /// </summary>
        public void OnUnlockAllGunsPurchased()
        {
            PlayerPrefs.SetInt(Constants.KEY_WEAPON_PURCHASED + 0, 1);
            PlayerPrefs.SetInt(Constants.KEY_WEAPON_PURCHASED + 1, 1);
            PlayerPrefs.SetInt(Constants.KEY_WEAPON_PURCHASED + 2, 1);
            PlayerPrefs.SetInt(Constants.KEY_WEAPON_PURCHASED + 3, 1);

            _buyButton.SetActive(false);
            _equipButton.SetActive(true);
            _costImage.SetActive(false);
            checkifCurrentWeaponPurchasedAndEquiped();

            _unlockAllButton.SetActive(false);
        }
    }
}
