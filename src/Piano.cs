/*
 * Turns note objects on and off from controller buttons or, when the player has no input device,
 * from thirteen keyboard keys, and on the keyboard path also asks the player to shoot. A note only
 * starts while the audio source is silent. Controller buttons cover four notes, each with a second
 * note seven slots up chosen by holding the left trigger; keyboard keys map one to one onto notes
 * 0 to 12, with the five sharp keys read only when useSharps is on. The player's canShoot flag
 * goes back to true once every key is up.
 */
using UnityEngine;
using System.Collections.Generic; 
using InControl;

public class Piano : MonoBehaviour {

	/// <summary>
	/// When false, the s, d, g, h and j keys are not read at all, so their notes keep whatever
	/// state they last had.
	/// </summary>
	public bool useSharps = false;

	/// <summary>
	/// Indexed up to 12, so the list needs at least thirteen entries.
	/// </summary>
	public List<GameObject> notes;

	public AudioSource source;

	public PlayerTestController player;

	// Update is called once per frame
	void Update () 
	{
		// Controller and keyboard are exclusive: the keyboard is read only while the player has no
		// device.
		if ( player.inputDevice != null )
		{
			// While the source is playing, a held button changes nothing, since WasReleased is
			// false too; the note shown stays as it was.
			if ( player.inputDevice.Action1 && !source.isPlaying)
			{
				// The trigger picks the lower note or the one seven slots above and switches the
				// other off, so only one of the pair shows.
				if ( !player.inputDevice.LeftTrigger )
				{
				notes[0].SetActive(true);
				notes[7].SetActive(false);
				}

				else
				{
				notes[7].SetActive(true);
				notes[0].SetActive(false);
				}
			}
			
			else if ( player.inputDevice.Action1.WasReleased)
			{
				// Releasing the button clears both notes of the pair, whichever one the trigger
				// chose.
				notes[0].SetActive(false);
				notes[7].SetActive(false);
			}
			
			//X
			if ( player.inputDevice.Action3 && !source.isPlaying)
			{
				if ( !player.inputDevice.LeftTrigger )
				{
					notes[2].SetActive(true);
					notes[9].SetActive(false);
				}

				else
				{
					notes[9].SetActive(true);
					notes[2].SetActive(false);
				}
			}
			
			else if ( player.inputDevice.Action3.WasReleased)
			{
				notes[2].SetActive(false);
				notes[9].SetActive(false);
			}
			
			//C
			if ( player.inputDevice.Action4 && !source.isPlaying)
			{
				if ( !player.inputDevice.LeftTrigger )
				{
					notes[4].SetActive(true);
					notes[11].SetActive(false);
				}

				else
				{
					notes[11].SetActive(true);
					notes[4].SetActive(false);
				}
			}
			
			else if ( player.inputDevice.Action4.WasReleased)
			{
				notes[4].SetActive(false);
				notes[11].SetActive(false);
			}

			//V
			if ( player.inputDevice.Action2 && !source.isPlaying)
			{
				if ( !player.inputDevice.LeftTrigger )
				{
				notes[5].SetActive(true);
				notes[12].SetActive(false);
				}

				else
				{
				notes[12].SetActive(true);
				notes[5].SetActive(false);
				}
			}
			
			else if ( player.inputDevice.Action2.WasReleased)
			{
				notes[5].SetActive(false);
				notes[12].SetActive(false);
			}
		}

		//Keyboard

		else
		{
			// Unlike the controller path, a held key still switches its note off while the source
			// plays.
			if ( Input.GetKey("z") && !source.isPlaying )
			{
				notes[0].SetActive(true);
				// Every held key checks canShoot, so the shot coroutine starts only while the flag
				// is set.
				if ( player.canShoot )
				{
					StartCoroutine( player.DelayedShoot() );
				}
			}
			
			else
			{
				notes[0].SetActive(false);
			}
			
			if ( useSharps )
			{
				if ( Input.GetKey("s") && !source.isPlaying )
					{
						notes[1].SetActive(true);
						if ( player.canShoot )
						{
							StartCoroutine( player.DelayedShoot() );
						}
					}
					
					else
					{
						notes[1].SetActive(false);
					}
			}
			
			
			if ( Input.GetKey("x") && !source.isPlaying )
			{
				notes[2].SetActive(true);
				if ( player.canShoot )
				{
					StartCoroutine( player.DelayedShoot() );
				}
			}
			
			else
			{
				notes[2].SetActive(false);
			}
			
			if ( useSharps )
			{
				if ( Input.GetKey("d") && !source.isPlaying )
					{
						notes[3].SetActive(true);
						if ( player.canShoot )
						{
							StartCoroutine( player.DelayedShoot() );
						}
					}
					
					else
					{
						notes[3].SetActive(false);
					}
			}
			
			if ( Input.GetKey("c") && !source.isPlaying )
			{
				notes[4].SetActive(true);
				if ( player.canShoot )
				{
					StartCoroutine( player.DelayedShoot() );
				}
			}
			
			else
			{
				notes[4].SetActive(false);
			}
			
			if ( Input.GetKey("v") && !source.isPlaying )
			{
				notes[5].SetActive(true);
				if ( player.canShoot )
				{
					StartCoroutine( player.DelayedShoot() );
				}
			}
			
			else
			{
				notes[5].SetActive(false);
			}
			
			if ( useSharps )
			{
				if ( Input.GetKey("g") && !source.isPlaying )
					{
						notes[6].SetActive(true);
						if ( player.canShoot )
						{
							StartCoroutine( player.DelayedShoot() );
						}
					}
					
					else
					{
						notes[6].SetActive(false);
					}
			}
			
			if ( Input.GetKey("b") && !source.isPlaying )
			{
				notes[7].SetActive(true);
				if ( player.canShoot )
				{
					StartCoroutine( player.DelayedShoot() );
				}
			}
			
			else
			{
				notes[7].SetActive(false);
			}
			
			if ( useSharps )
			{
				if ( Input.GetKey("h") && !source.isPlaying )
					{
						notes[8].SetActive(true);
						if ( player.canShoot )
						{
							StartCoroutine( player.DelayedShoot() );
						}
					}
					
					else
					{
						notes[8].SetActive(false);
					}
			}
			
			if ( Input.GetKey("n") && !source.isPlaying )
			{
				notes[9].SetActive(true);
				if ( player.canShoot )
				{
					StartCoroutine( player.DelayedShoot() );
				}
			}
			
			else
			{
				notes[9].SetActive(false);
			}
			
			
			if ( useSharps )
			{
				if ( Input.GetKey("j") && !source.isPlaying )
					{
						notes[10].SetActive(true);
						if ( player.canShoot )
						{
							StartCoroutine( player.DelayedShoot() );
						}
					}
					
					else
					{
						notes[10].SetActive(false);
					}
			}
			
			
			if ( Input.GetKey("m") && !source.isPlaying )
			{
				notes[11].SetActive(true);
				if ( player.canShoot )
				{
					StartCoroutine( player.DelayedShoot() );
				}
			}
			
			else
			{
				notes[11].SetActive(false);
			}

			
			if ( Input.GetKey(",") && !source.isPlaying )
			{
				notes[12].SetActive(true);
				if ( player.canShoot )
				{
					StartCoroutine( player.DelayedShoot() );
				}
			}
			
			else
			{
				notes[12].SetActive(false);
			}

			// Checks all thirteen keys, sharps included even with useSharps off, so holding s
			// still blocks re-arming.
			if ( !Input.GetKey("z") && !Input.GetKey("s") && !Input.GetKey("x") && !Input.GetKey("d")
				&& !Input.GetKey("c") && !Input.GetKey("v") && !Input.GetKey("g") && !Input.GetKey("b")
				&& !Input.GetKey("h") && !Input.GetKey("n") && !Input.GetKey("j") && !Input.GetKey("m")
				&& !Input.GetKey(",") )
			{
				player.canShoot = true;
			}
		}
	}
}
