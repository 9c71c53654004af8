/*
 * Colors the box on start with the color held by the RandomSkyBox component on the object named
 * Misc.
 */
using UnityEngine;

public class BoxData : MonoBehaviour {

    public LevelBuilder levelBuilder;

    private Color green = Color.green;
    private Color red = Color.red;
    Color[] colorsArr = { Color.red, Color.green, Color.blue, Color.yellow };

    // Use this for initialization
    void Start () {
        levelBuilder = GameObject.Find("Level Constructor").GetComponent<LevelBuilder>();

        int r = Random.Range(0, colorsArr.Length);
        // Reading material gives this renderer its own material instance, so only this box is
        // recolored.
        this.gameObject.GetComponent<Renderer>().material.color = GameObject.Find("Misc").GetComponent<RandomSkyBox>().color;
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
