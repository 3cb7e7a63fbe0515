/*
 * Switches between the store and boosts tabs, showing one panel and hiding the other.
 */
using UnityEngine;

public class StoreTabsController : MonoBehaviour {

	public GameObject StoreTab;
	public GameObject BoostsTab;

	public BoostsController bc;

    public void ShowStoreTab()
    {
		BoostsTab.SetActive(false);
		StoreTab.SetActive(true);
    }

    public void ShowBoostsTab()
    {
		BoostsTab.SetActive(true);
		StoreTab.SetActive(false);

		// The boosts panel is refreshed each time its tab is shown.
		bc.UpdateBoostsPanel();
    }
}
