/*
 * Forwards this button's click to ShopController.OpenGUI, passing the GUI_TYPE set on this
 * component.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopButtonHelper : MonoBehaviour {
	public ShopController.GUI_TYPE type;

	// Use this for initialization
	void Start () {
		Button button = GetComponent<Button>();
		button.onClick.AddListener(()=>OnButtonClick());
	}


	void OnButtonClick() {
		GameObject.Find ("Level Controller").GetComponent<ShopController> ().OpenGUI (type);
	}

}
