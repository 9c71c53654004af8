/*
 * Lays out an endless path of blocks ahead of the player in straight runs, scores how far the
 * player advances, and handles falling off. Each frame Update measures the player's distance to
 * the last placed block. While needToBuild is set, it places one block per frame, stepping
 * posX/posZ in the current direction. When a run's length reaches zero, it clears the flag and
 * GenerateBuildVector picks the next direction and length. Coming within distanceToBuild of the
 * last block sets the flag again. GenerateBox spawns a prefab chosen by GetBoxBlock according to
 * SCORE.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LevelBuilder : MonoBehaviour
{
	/// <summary>
	/// Grid coordinates of the last placed block; world position is twice these values, as both
	/// Update and GenerateBox multiply by 2.
	/// </summary>
	public int posZ_inBlocks;
	public int posX_inBlocks;
	public int posZ;
	public int posX;
	public GameObject block_001;
	public GameObject block_010;
	public GameObject block_011;
	public GameObject block_100;
	public GameObject block_101;
	public GameObject block_110;
	public GameObject block_001_1_2;
	public GameObject block_010_1_2;
	public GameObject block_011_1_2;
	public GameObject block_100_1_2;
	public GameObject block_101_1_2;
	public GameObject block_110_1_2;
	public GameObject block_001_s;
	public GameObject block_010_s;
	public GameObject block_011_s;
	public GameObject block_100_s;
	public GameObject block_101_s;
	public GameObject block_110_s;
	public GameObject playerObject;
	public GameObject levelController;

	/// <summary>
	/// Blocks still to place in the current run; Start begins with a run of 14.
	/// </summary>
	public int length;
	public bool needToBuild;

	public enum BuildVector {NONE, FORWARD, FORWARD_45, FORWARD_135, LEFT, RIGHT};
	public BuildVector currentBuildVector = BuildVector.FORWARD;

	public float distanceToBuild = 20;

	public int level = 0;

	public int lastBlockID = 0;
	public int blockID = 0;

	public int SCORE = 0;
	public int scoreGlobal = 0;
	public float scoreCurrent = 0;
	public int scoreCurrentLast = 0;
	public float scoreLastMax = 0;

	public float hardnestMultiplier;

	public bool  changed;
	public bool  isShowed;

	void Start ()
	{
		isShowed = false; 
		playerObject = GameObject.FindWithTag ("Player");

		levelController = GameObject.Find ("Level Controller");

		needToBuild = true;
		this.SetBuildVector (BuildVector.FORWARD, 14);
	}

	/// <summary>
	/// Parses s into SCORE, so GetBoxBlock's tier follows the displayed score, then enlarges the
	/// timer text to size 60 for 0.75 seconds before returning it to 50.
	/// </summary>
	IEnumerator UpdateText(string s)
	{
		SCORE = int.Parse (s);
		GameObject.Find ("Text Timer").GetComponent<Text>().text = s;
		GameObject.Find ("Text Timer").GetComponent<Text>().fontSize = 60;
		yield return new WaitForSeconds(0.75f);
		GameObject.Find ("Text Timer").GetComponent<Text>().fontSize = 50;
	}

	public void SetBuildVector(BuildVector vec, int lengthLocal)
	{
		this.currentBuildVector = vec;
		this.length = lengthLocal;
	}

	/// <summary>
	/// Thresholds are tested in ascending order, so the last one passed wins: SCORE 300 passes 0,
	/// 50 and 200 but not 500, giving 0.4; zero or negative scores give 0.
	/// </summary>
	public float GetDifficultByScore()
	{
		float result=0.0F;

		if (SCORE > 0) 
		{
			result = 0.2F;
		} 
		
		if (SCORE > 50) 
		{
			result = 0.3F;
		}
		
		if (SCORE > 200) 
		{
			result = 0.4F;
		} 
		
		if (SCORE > 500) 
		{
			result = 0.5F;
		}

		if (SCORE > 1000) 
		{
			result = 0.6F;
		}

		if (SCORE > 1750) 
		{
			result = 0.7F;
		}

		if (SCORE > 2500) 
		{
			result = 0.8F;
		}

		return result;
	}

	void Update()
	{
		// Example: posZ 84 puts the last block at world z 168, matching GenerateBox's doubling.
		float distance = Vector3.Distance(playerObject.GetComponent<Transform>().position, new Vector3 (posX * 2, 0, posZ * 2));

		if (!levelController.GetComponent<LevelController> ().isDead) 
		{
			// changed is set by GenerateBox, so after each new block the reference distance
			// restarts at the current distance, and scoreCurrent measures how much closer the
			// player has come since.
			if (changed) 
			{
				scoreLastMax = distance;
				changed = false;
			}
			
			if (distance < scoreLastMax) 
			{
				scoreCurrent = scoreLastMax - distance;
			}

			if (((int)scoreCurrent != scoreCurrentLast)) 
			{
				scoreCurrentLast = (int)scoreCurrent + scoreGlobal;
				StartCoroutine(UpdateText(scoreCurrentLast.ToString()));
			}

			// Nearing the last block banks the current score into scoreGlobal and restarts
			// building.
			if (distance < distanceToBuild && !needToBuild) 
			{
				scoreGlobal = scoreGlobal + (int)scoreCurrent;
				needToBuild= true;
				level++;
			}

			if (playerObject.GetComponent<Transform>().root.position.y < -1) 
			{
				OnPlayerFallDown();
			}
		}
		
		int multiplicator_Z = 6;
		int multiplicator_X = 6;

		// Keeps only the 20 newest blocks: when blockID becomes 25, BLOCK_5 is found by name and
		// destroyed, once per new id.
		if (blockID >= 20 && blockID != lastBlockID) 
		{
			int idLocalBlock = blockID-20;
			GameObject blockBack=GameObject.Find("BLOCK_"+idLocalBlock.ToString());
			if(blockBack!=null)
			{
				Destroy(blockBack);
			}
			lastBlockID = blockID;
		}

		if (needToBuild) 
		{
			if (currentBuildVector == BuildVector.FORWARD) 
			{
				if (length > 0) 
				{
					// Each step moves 6 grid units, 12 world units, so blocks are spaced a whole
					// block apart.
					posZ += multiplicator_Z;
					length--;

					GenerateBox(posX, -0.5f, posZ, currentBuildVector,length);

					if (length == 0) 
					{
						needToBuild = false;
						GenerateBuildVector();
					}
				}
			}
			else if (currentBuildVector == BuildVector.LEFT) 
			{
				if (length > 0) 
				{
					posX -= multiplicator_X;
					length--;

					GenerateBox(posX, -0.5f, posZ, currentBuildVector,length);
					
					if (length == 0) 
					{
						needToBuild = false;
						GenerateBuildVector();
					}
				}
			}
			else if (currentBuildVector == BuildVector.RIGHT) 
			{
				if (length > 0) 
				{
					posX += multiplicator_X;
					length--;

					GenerateBox(posX, -0.5f, posZ, currentBuildVector,length);
					
					if (length == 0) 
					{
						needToBuild = false;
						GenerateBuildVector();
					}
				}
			}
			else if (currentBuildVector == BuildVector.FORWARD_135) 
			{
				if (length > 0) 
				{
					posZ += multiplicator_Z;
					posX += multiplicator_X;
					length--;
					GenerateBox(posX, -0.5f, posZ, currentBuildVector,length);
					
					if (length == 0) 
					{
						needToBuild = false;
						GenerateBuildVector();
					}
				}
			}
			else if (currentBuildVector == BuildVector.FORWARD_45) 
			{
				if (length > 0) 
				{
					posZ += multiplicator_Z;
					posX -= multiplicator_X;
					length--;
					GenerateBox(posX, -0.5f, posZ, currentBuildVector,length);
					
					if (length == 0) 
					{
						needToBuild = false;
						GenerateBuildVector();
					}
				}
			}
		}
	}

	/// <summary>
	/// Random.Range with integers excludes the upper bound, so newlength is 10 to 14. FORWARD
	/// always continues FORWARD. LEFT and RIGHT switch to FORWARD only when probability exceeds
	/// 0.7, otherwise they keep their direction. The two diagonals go FORWARD or, on a second draw,
	/// LEFT or RIGHT with equal odds.
	/// </summary>
	void GenerateBuildVector()
	{
		int newlength = Random.Range (10, 15);
		
		float difficultLevel = 0.7F;
		float probability = Random.Range (0, 1.0F);
		
		if (currentBuildVector.Equals(BuildVector.FORWARD)) 
		{
			this.SetBuildVector (BuildVector.FORWARD, newlength);
		}
		else if (currentBuildVector.Equals(BuildVector.RIGHT)) 
		{
			if (probability > difficultLevel) 
			{
				this.SetBuildVector (BuildVector.FORWARD, newlength);
			} 
			else 
			{
				this.SetBuildVector (BuildVector.RIGHT, newlength);
			}
		}
		else if (currentBuildVector.Equals(BuildVector.LEFT)) 
		{
			if (probability > difficultLevel) 
			{
				this.SetBuildVector (BuildVector.FORWARD, newlength);
			} 
			else 
			{
				this.SetBuildVector (BuildVector.LEFT, newlength);
			}
		}
		else if (currentBuildVector.Equals(BuildVector.FORWARD_45)) 
		{
			if (probability > difficultLevel) 
			{
				this.SetBuildVector (BuildVector.FORWARD, newlength);
			} 
			else 
			{
				probability = Random.Range (0, 1.0F);
				
				if (probability > 0.5F) 
				{
					this.SetBuildVector (BuildVector.LEFT, newlength);
				} 
				else 
				{
					this.SetBuildVector (BuildVector.RIGHT, newlength);
				}
			}
		}
		else if (currentBuildVector.Equals(BuildVector.FORWARD_135)) 
		{
			if (probability > difficultLevel) 
			{
				this.SetBuildVector (BuildVector.FORWARD, newlength);
			} 
			else 
			{
				probability = Random.Range (0, 1.0F);
				
				if (probability > 0.5F) 
				{
					this.SetBuildVector (BuildVector.LEFT, newlength);
				} 
				else 
				{
					this.SetBuildVector (BuildVector.RIGHT, newlength);
				}
			}
		}
	}

	void GenerateBox(float x, float y, float z, BuildVector vec, int blockNumber)
	{
		changed = true;

		int multi = 2;
		int multi_X = 2;

		GameObject newBlock;
		// Sideways runs rotate the prefab 90 degrees about y so it lies along the X axis.
		if(vec.Equals(BuildVector.LEFT) || vec.Equals(BuildVector.RIGHT))
		{
			newBlock = (GameObject)Instantiate(GetBoxBlock(), new Vector3(x*multi_X, y, z*multi), Quaternion.Euler(-90, 90, 0));
		}
		else
		{
			newBlock = (GameObject)Instantiate(GetBoxBlock(), new Vector3(x*multi_X, y, z*multi), Quaternion.Euler(-90, 0, 0));
		}

		// The id stored on BlockData and in the name is what Update later uses to find and destroy
		// old blocks.
		newBlock.GetComponent<BlockData> ().id = blockID;

		newBlock.name = "BLOCK_"+blockID.ToString();
		
		blockID++;
	}

	public GameObject GetBoxBlock() //Возвращает один из шаблонов блоков
	{
		// Because the cast applies before the multiplication, diffFactor is 0 for every value
		// GetDifficultByScore returns, all being below 1, so probability ranges from 0 to 99.
		int diffFactor = (int)GetDifficultByScore () * 100;
		int levelFactor = 100 - diffFactor;
		int probability = Random.Range (0, levelFactor);

		// Example: difficulty 0.4 gives 4 and a range of 0 to 15.
		int diffFactor_SPECS = (int)(GetDifficultByScore () * 10);
		int levelFactor_SPECS = 20 - diffFactor_SPECS;

		int probability_specs = Random.Range (0, levelFactor_SPECS);

		// Integer range 0 to 2, choosing among three prefabs of a tier with equal odds.
		int blockVariant = Random.Range (0, 3);

		// Tiers by difficulty: SCORE 0 gives 0 and the _1_2 two-bit variants; 0.2 to 0.4 give the
		// full two-bit blocks; 0.5 to 0.7 mix _1_2 two-bit and one-bit variants; 0.8 falls through
		// to the _s prefabs.
		if (GetDifficultByScore () * 100 < 20 && GetDifficultByScore () * 100 != 20) 
		{
			if (blockVariant == 0) 
			{
				return block_011_1_2;
			}
			if (blockVariant == 1) 
			{
				return block_101_1_2;
			}
			return block_110_1_2;
		}

		if (GetDifficultByScore () * 100 < 50 && GetDifficultByScore () * 100 != 50) 
		{
			if (blockVariant == 0) 
			{
				return block_011;
			}
			if (blockVariant == 1) 
			{
				return block_101;
			}
			return block_110;
		}

		if (GetDifficultByScore () * 100 < 80 && GetDifficultByScore () * 100 != 80) 
		{
			// Values under 40, about two in five, pick the two-bit variants; the rest pick one-bit
			// ones.
			if (probability < 40) 
			{
				if (blockVariant == 0) 
				{
					return block_011_1_2;
				}
				if (blockVariant == 1) 
				{
					return block_101_1_2;
				}
				return block_110_1_2;
			} 
			else 
			{
				if (blockVariant == 0) 
				{
					return block_001_1_2;
				}
				if (blockVariant == 1) 
				{
					return block_010_1_2;
				}
				return block_100_1_2;
			}
		}

		if (probability < 40) 
		{
			if (blockVariant == 0) 
			{
				return block_011_s;
			}
			if (blockVariant == 1) 
			{
				return block_101_s;
			}
			return block_110_s;
		} 

		if (blockVariant == 0) 
		{
			return block_001_s;
		}
		if (blockVariant == 1) 
		{
			return block_010_s;
		}
		return block_100_s;
	}

	/// <summary>
	/// Called each frame the player is below y = -1. An unused second-life perk is consumed once
	/// and triggers a high jump. Otherwise the level stops, but only after the player sinks below
	/// -6.
	/// </summary>
	public void OnPlayerFallDown()
	{
		if (levelController.GetComponent<LevelController> ().perks != null 
		    && levelController.GetComponent<LevelController> ().perks.isPerkSecondLiveActivated 
		    && ! levelController.GetComponent<LevelController> ().perks.secondLiveWasUsed) 
		{
			levelController.GetComponent<LevelController> ().perks.secondLiveWasUsed = true;
			levelController.GetComponent<LevelController> ().perks.WAS_USED = true;
			playerObject.GetComponent<FPSWalkerEnhanced> ().SetHighJump ();

		} 
		else 
		{
			if (playerObject.GetComponent<Transform>().root.position.y < -6 )
			{
				GameObject.Find("Level Controller").GetComponent<LevelController>().StopLevel(false);
			}
		}
	}

	/// <summary>
	/// ad equals 13 with a one-in-30 chance, and isShowed is set whether or not an ad is shown.
	/// </summary>
	void HandleAds()
	{
		int ad = Random.Range(0, 30);
		if (ad == 13)
		{
			GetComponent<UnityAdsDefault>().ShowAd();
		}
		isShowed = true;
	}

}
