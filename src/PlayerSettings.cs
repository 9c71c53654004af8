/*
 * Applies the player's saved cosmetics and camera view. Start looks up the two cameras and the
 * player model by name and applies the stored view, and Update re-reads the equipped trail and
 * model IDs from PlayerPrefs every frame, so an equip takes effect without a restart. The IDs
 * carry the TRAIL_ and MODEL_ prefixes that ItemTrail and ItemModel compare against.
 */
using UnityEngine;

public class PlayerSettings : MonoBehaviour {
	public TrailRenderer trailRenderer;
	public GameObject firstPersonCam;
	public GameObject thirdPersonCam;
	public ViewType currentViewType;
	public GameObject playerModel;

	public Material trailNone;
	public Material trailRed;
	public Material trailBlue;
	public Material trailGreen;
	public Material trailOrange;
	public Material trailPink;
	public Material trailYellow;
	public Material trailPurple;
	public Material trailTurquoise;
	public Material trailAcid;

	public GameObject defaultModel;
	public GameObject ninjaModel;

	public enum ViewType {
		FIRST_PERSON,
		THIRD_PERSON
	}

	// Use this for initialization
	void Start () {
		// These lookups must come before SetGameView, which deactivates some of these objects;
		// GameObject.Find only returns active objects, so they are captured first.
		trailRenderer = GetComponent<TrailRenderer> ();
		firstPersonCam = GameObject.Find ("Main Camera FPS");
		thirdPersonCam = GameObject.Find ("Main Camera TPS");
		playerModel = GameObject.Find ("Player Model");

		// Set view type
		SetGameView(GetViewTypeFromSettings());
	}
	
	// Update is called once per frame
	public void Update () {
		SetupTrail ();
		SetupModel ();
	}

	public void SetupTrail() {
		string currentTrailID = PlayerPrefs.GetString ("TRAIL_ID");
		SetTrailByID (currentTrailID);
	}

	public void SetupModel() {
		string currentModelID = PlayerPrefs.GetString ("MODEL_ID");
		SetModelByID (currentModelID);
	}

	/// <summary>
	/// Compares the full prefixed ID with each known colour; any unmatched ID falls back to
	/// trailNone.
	/// </summary>
	public void SetTrailByID(string id) {
		string prefix = "TRAIL_";

        if (id == (prefix + "ITEM_RED")) {
			trailRenderer.material = trailRed;
		} else if (id == (prefix + "ITEM_BLUE")) {
			trailRenderer.material = trailBlue;
		} else if (id == (prefix + "ITEM_GREEN")) {
			trailRenderer.material = trailGreen;
		} else if (id == (prefix + "ITEM_ORANGE")) {
			trailRenderer.material = trailOrange;
		} else if (id == (prefix + "ITEM_PINK")) {
			trailRenderer.material = trailPink;
		} else if (id == (prefix + "ITEM_YELLOW")) {
			trailRenderer.material = trailYellow;
		} else if (id == (prefix + "ITEM_PURPLE")) {
			trailRenderer.material = trailPurple;
		} else if (id == (prefix + "ITEM_TUEQUOISE")) {
			trailRenderer.material = trailTurquoise;
		} else if (id == (prefix + "ITEM_ACID")) {
			trailRenderer.material = trailAcid;
		} else {
			trailRenderer.material = trailNone;
		}
	}

	/// <summary>
	/// Only the NINJA ID shows the ninja model; every other ID shows the default model, and the two
	/// are always toggled opposite each other.
	/// </summary>
	public void SetModelByID(string id) {
		string prefix = "MODEL_";

		if (id == (prefix + "NINJA")) {
			defaultModel.SetActive (false);
			ninjaModel.SetActive (true);
		} else {
			defaultModel.SetActive (true);
			ninjaModel.SetActive (false);
		}
	}

	/// <summary>
	/// Saves the choice as 1 for first person and 0 for third person; first person hides the body
	/// model and the trail. The default branch behaves like third person.
	/// </summary>
	public void SetGameView(ViewType type) {
		switch (type) {
		case ViewType.FIRST_PERSON:
			PlayerPrefs.SetInt ("ViewType", 1);
			currentViewType = ViewType.FIRST_PERSON;
			firstPersonCam.SetActive (true);
			thirdPersonCam.SetActive (false);
			playerModel.SetActive (false);
			trailRenderer.enabled = false;
			break;

		case ViewType.THIRD_PERSON:
			PlayerPrefs.SetInt ("ViewType", 0);
			currentViewType = ViewType.THIRD_PERSON;
			firstPersonCam.SetActive (false);
			thirdPersonCam.SetActive (true);
			playerModel.SetActive (true);
			trailRenderer.enabled = true;
			break;

		default:
			PlayerPrefs.SetInt ("ViewType", 0);
			currentViewType = ViewType.THIRD_PERSON;
			firstPersonCam.SetActive (false);
			thirdPersonCam.SetActive (true);
			playerModel.SetActive (true);
			trailRenderer.enabled = true;
			break;
		}
	}

	/// <summary>
	/// Reads the stored view: 0 means third person and any other number means first person. A
	/// missing key is seeded with 0, so new players start in third person.
	/// </summary>
	public ViewType GetViewTypeFromSettings() {
		if (PlayerPrefs.HasKey ("ViewType")) {
			int typeView = PlayerPrefs.GetInt ("ViewType");

			if (typeView == 0) {
				return ViewType.THIRD_PERSON;
			} else {
				return ViewType.FIRST_PERSON;
			}
		} else {
			PlayerPrefs.SetInt ("ViewType", 0);
			return ViewType.THIRD_PERSON;
		}
	}
}
