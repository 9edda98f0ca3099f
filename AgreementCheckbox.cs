/*
 * Shows the guest and mobile objects while the toggle is checked and hides both otherwise, each
 * time Change runs.
 */
using UnityEngine;

public class AgreementCheckbox : MonoBehaviour {

	public GameObject guestGO;
	public GameObject mobileGO;

	public UIToggle uiToggle;

	public void Change(){


		if(uiToggle.value==true){
			guestGO.SetActive(true);
			mobileGO.SetActive(true);
		}else{
			guestGO.SetActive(false);
			mobileGO.SetActive(false);
		}
	}

}
