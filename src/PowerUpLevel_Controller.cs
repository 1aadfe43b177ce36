/*
 * Shows a power-up level as a row of five bead sprites, filling the first beads up to the given
 * level and leaving the rest as empty slots.
 */
using UnityEngine;

public class PowerUpLevel_Controller : MonoBehaviour {

	/// <summary>
	/// Filled only in Start from the children Slot_01 to Slot_05, so SetPowerUpLevel needs Start to
	/// have run first.
	/// </summary>
	dfSprite[] LevelBeads;
	string
	Sprite_EmptyBead = "Slot_LevelUp",
	Sprite_FillBead  = "Bead_LevelUp";
	// Use this for initialization
	void Start () {
		LevelBeads = new dfSprite[5];

		// FindChild looks only among direct children, so the slot objects must sit right under
		// this transform.
		LevelBeads[0] = transform.FindChild("Slot_01").GetComponent<dfSprite>();
		LevelBeads[1] = transform.FindChild("Slot_02").GetComponent<dfSprite>();
		LevelBeads[2] = transform.FindChild("Slot_03").GetComponent<dfSprite>();
		LevelBeads[3] = transform.FindChild("Slot_04").GetComponent<dfSprite>();
		LevelBeads[4] = transform.FindChild("Slot_05").GetComponent<dfSprite>();
	}
	
	/// <summary>
	/// Level n fills beads 1 to n and empties the rest; for example level 3 fills Slot_01 to
	/// Slot_03 and empties Slot_04 and Slot_05.
	/// </summary>
	public void SetPowerUpLevel (int Level) {
		switch (Level)
		{
		case 1:
			
			LevelBeads[0].SpriteName = Sprite_FillBead;
			
			LevelBeads[1].SpriteName = Sprite_EmptyBead;
			LevelBeads[2].SpriteName = Sprite_EmptyBead;
			LevelBeads[3].SpriteName = Sprite_EmptyBead;
			LevelBeads[4].SpriteName = Sprite_EmptyBead;
			
			break;
			
		case 2:
			
			LevelBeads[0].SpriteName = Sprite_FillBead;
			LevelBeads[1].SpriteName = Sprite_FillBead;
			
			LevelBeads[2].SpriteName = Sprite_EmptyBead;
			LevelBeads[3].SpriteName = Sprite_EmptyBead;
			LevelBeads[4].SpriteName = Sprite_EmptyBead;
			
			
			break;
			
		case 3:
			
			LevelBeads[0].SpriteName = Sprite_FillBead;
			LevelBeads[1].SpriteName = Sprite_FillBead;
			LevelBeads[2].SpriteName = Sprite_FillBead;
			
			LevelBeads[3].SpriteName = Sprite_EmptyBead;
			LevelBeads[4].SpriteName = Sprite_EmptyBead;
			
			break;
			
		case 4:
			
			LevelBeads[0].SpriteName = Sprite_FillBead;
			LevelBeads[1].SpriteName = Sprite_FillBead;
			LevelBeads[2].SpriteName = Sprite_FillBead;
			LevelBeads[3].SpriteName = Sprite_FillBead;
			
			LevelBeads[4].SpriteName = Sprite_EmptyBead;
			
			
			break;
			
		case 5:
			
			LevelBeads[0].SpriteName = Sprite_FillBead;
			LevelBeads[1].SpriteName = Sprite_FillBead;
			LevelBeads[2].SpriteName = Sprite_FillBead;
			LevelBeads[3].SpriteName = Sprite_FillBead;
			LevelBeads[4].SpriteName = Sprite_FillBead;
			
			break;
			
		// Any level outside 1 to 5, including 0, negatives and values above 5, shows all five
		// beads empty.
		default:
			
			LevelBeads[0].SpriteName = Sprite_EmptyBead;
			LevelBeads[1].SpriteName = Sprite_EmptyBead;
			LevelBeads[2].SpriteName = Sprite_EmptyBead;
			LevelBeads[3].SpriteName = Sprite_EmptyBead;
			LevelBeads[4].SpriteName = Sprite_EmptyBead;
			
			break;
		}
	}
	
}
