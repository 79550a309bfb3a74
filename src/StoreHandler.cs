/*
 * Fills the shop's coin labels from StaticVariables whenever the store panel is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Monetization;


public class StoreHandler : MonoBehaviour
{

	public Text txt_Coin1, txt_Coin2, txt_Coin3, txt_Coin4, txt_Coin5,txt_VideoCoins;


	
	public GameObject btn_UnlockLevels, btn_Upgrades, btn_UnlockAll;

	
	void OnEnable () {
		SetValues ();
	}
	
	/// <summary>
	/// Each label is optional and skipped when unassigned. Values are read again on every enable,
	/// so changes to the statics show the next time the panel opens.
	/// </summary>
	void SetValues () {
		if(txt_Coin1)
			txt_Coin1.text = string.Empty + StaticVariables.iCoin_Shop1;
		if(txt_Coin2)
			txt_Coin2.text = string.Empty + StaticVariables.iCoin_Shop2;
		if(txt_Coin3)
			txt_Coin3.text = string.Empty + StaticVariables.iCoin_Shop3;
		if(txt_Coin4)
			txt_Coin4.text = string.Empty + StaticVariables.iCoin_Shop4;
		if(txt_Coin5)
			txt_Coin5.text = string.Empty + StaticVariables.iCoin_Shop5;
		if(txt_VideoCoins)
			txt_VideoCoins.text = string.Empty + StaticVariables.iCoin_ShopVideo;
	}
}
