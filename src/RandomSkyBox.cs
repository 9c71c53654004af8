/*
 * Picks red, green or blue at random on start and stores it in color.
 */
using UnityEngine;

public class RandomSkyBox : MonoBehaviour {
	
	public Material[] skybox;
	public Color color;

	void Start () {
		
		Color[] colors = {Color.red, Color.green, Color.blue,Color.red,Color.green,Color.blue,Color.red,Color.green,Color.blue};
		
		int rand = Random.Range(0, colors.Length);
		color = colors[rand];
	}
}
