/*
 * Button callbacks that forward clicks to singleton panels: closing the back dialog with or
 * without returning to the hall, and confirming, closing, toggling or adding money in the bank
 * panel.
 */
using UnityEngine;

namespace HundredBeef
{
    public class MidUIController : SingletonMono<MidUIController>
    {

        public void GameBackUIYesClicked()
        {
            // The dialog is hidden before SurReturnHall runs.
            SingletonMono<GameBackUI>.GetInstance.HideSelf();
            SingletonMono<UpUIController>.GetInstance.SurReturnHall();
        }

        public void GameBackUINoClicked()
        {
            SingletonMono<GameBackUI>.GetInstance.HideSelf();
        }

        public void BankUIYClicked()
        {
            SingletonMono<BankUI>.GetInstance.ClickOk();
        }

        public void BankUINClicked()
        {
            SingletonMono<BankUI>.GetInstance.HideBankUI();
        }

        public void BankUIToggleClicked()
        {
            SingletonMono<BankUI>.GetInstance.BankCheckOut_In();
        }

        public void BankUIAddMoneyBtnClicked(string money)
        {
            // long.Parse turns "100" into 100. It throws on non-numeric text or on a value outside
            // the long range.
            SingletonMono<BankUI>.GetInstance.AddInputMoney(long.Parse(money));
        }

    }
}
