/*
 * Shows one group of level objects at a time and labels it. NextGroup and LastGroup move the
 * index, clamped to the array bounds, and BuildGroups activates only the current group.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelGroups : MonoBehaviour
{
	public Text text;

	public GameObject[] lvlGroups;
	public int currentGroupID;

	void Start ()
	{
		text = GameObject.Find ("Text Group").GetComponent<Text>();

		lvlGroups = new GameObject[1];
		lvlGroups[0]=GameObject.Find("Group 1 Beginer");
		currentGroupID = 0;
		BuildGroups ();
	}

	void BuildGroups()
	{
		for(int i=0; i<lvlGroups.Length; i++)
		{
			if(currentGroupID == i)
			{
				// The name must have at least three space-separated parts with an integer second:
				// "Group 1 Beginer" gives "beginer group (1/1)".
				string[] nameParts = lvlGroups[i].gameObject.name.Split(' ');
				int index = int.Parse(nameParts[1]);
				string name = nameParts[2];

				text.text = name.ToLower()+ " group ("+index+"/"+lvlGroups.Length+")";

				lvlGroups[i].SetActive(true);
			}
			else
			{
				lvlGroups[i].SetActive(false);
			}
		}
	}

	public void NextGroup()
	{
		this.currentGroupID++;
		if (currentGroupID > lvlGroups.Length - 1)
		{
			currentGroupID = lvlGroups.Length - 1;
		}

		BuildGroups ();
	}

	public void LastGroup()
	{
		this.currentGroupID--;
		if (currentGroupID < 0)
		{
			currentGroupID = 0;
		}
		
		BuildGroups ();
	}
}
