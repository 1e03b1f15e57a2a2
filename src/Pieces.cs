/*
 * Manages three movable pieces, the children Piece_0 to Piece_2, each with a color and an
 * orientation from 0 to 5. Start sizes the pieces and computes their slot positions, then either
 * restores the set saved in GameManager's colors_pieces and orientation_pieces or builds a new
 * set. GeneratePiecesSerie writes each choice to those GameManager arrays, to orientations and to
 * piecesItems, then slides the pieces in. RemovePiecesItems removes a used orientation and either
 * builds the next set or asks the board whether any remaining piece still fits. The value 100
 * marks an empty slot throughout.
 */
using UnityEngine;
using System.Collections.Generic;

public class Pieces : MonoBehaviour
{
	public Canvas canvas;
	public GameObject bounds;
	public GameObject touchGO;
	private GameObject board;
	private GameObject [] pieces;
	public GameObject reload;
	public List<int> piecesItems;
	public int [] orientations;
	public List<Vector2> outPos;
	public List<Vector2> endPos;
	public List<Vector2> endPosTutorial;
	public List<Vector3> scaleArray;
	private float yPiece;
	public GameObject buttonTutorial;
	public bool cantMove;
	public Vector2 sizeScreen;
	public bool isMoving;

	void Start () {
		
		isMoving = false;
		// Must be set before DetectEndPosition runs, because the slot x positions are derived from
		// sizeScreen[0].
		sizeScreen = new Vector2(bounds.GetComponent<RectTransform>().rect.size.x, bounds.GetComponent<RectTransform>().rect.size.y);
		Singleton<MessagesPrinter>.Instance.PrintAMessage(" W,H SCREEN = " + sizeScreen.x + " , " + sizeScreen.y,"log");
		cantMove = true;
		// Only scaleArray[0] is applied to the pieces in this file. Worked case: a 9:16 portrait
		// screen (aspect 0.5625) that is 1920 pixels tall fails all three tests, so its pieces get
		// scale 0.8.
		if( Camera.main.aspect>=0.750f ) {
			scaleArray = new List<Vector3>(){new Vector3(0.6f,0.6f,0.6f), new Vector3(0.9f,0.9f,0.9f)};
		}else if (Camera.main.aspect>=0.666f && Camera.main.aspect<0.750f ) {
			scaleArray = new List<Vector3>(){new Vector3(0.7f,0.7f,0.7f), new Vector3(1f,1f,1f)};
		}else if( Screen.height>=2560 ) {
			scaleArray = new List<Vector3>(){new Vector3(0.7f,0.7f,0.7f), new Vector3(1f,1f,1f)};
		}else {
			scaleArray = new List<Vector3>(){new Vector3(0.8f,0.8f,0.8f), new Vector3(1f,1f,1f)};
		}

		// Must come before any generation, because the generation branches and RemovePiecesItems
		// read the board's AvailableSlicesHandler.
		board = GameObject.Find("Board");
		DetectEndPosition();
		orientations = new int[3];
        piecesItems = new List<int>();
		// The children must carry exactly these names. If FindChild returns null, reading
		// .gameObject throws.
		pieces = new GameObject[]{ gameObject.transform.FindChild("Piece_0").gameObject, gameObject.transform.FindChild("Piece_1").gameObject, gameObject.transform.FindChild("Piece_2").gameObject };
		pieces[0].transform.localScale = scaleArray[0];
		pieces[1].transform.localScale = scaleArray[0];
		pieces[2].transform.localScale = scaleArray[0];
        
		// A saved set where all three colors are 100 is empty, so a new set is built. The tutorial
		// also always builds a new set. Any other saved set is restored as it stands.
		if( Singleton<GameManager>.Instance.colors_pieces[0] == 100 && Singleton<GameManager>.Instance.colors_pieces[1] == 100 && Singleton<GameManager>.Instance.colors_pieces[2] == 100 ) {
			GeneratePiecesSerie(false);
		}else if(Singleton<GameManager>.Instance.isTutorial) {
			GeneratePiecesSerie(false);
		}
		else {
			GeneratePiecesSerie(true);
		}
	}

	void Update () {
		
	}

	/// <summary>
	/// The y coordinate is anchored to the reload control's world-space rect corner plus 42 and an
	/// optional gap. The three x positions are spread over thirds of the width. For a width of 720:
	/// distance1 is 120, so the tutorial x values are -240, 0 and 240. sizePieces is 650 and
	/// distance2 is about 108.33, so the normal x values are about -181.67, 35 and 251.67. The
	/// Vector3 values only hold three x values, and their y component is the middle slot.
	/// </summary>
	private void DetectEndPosition() {
		
		Vector2 reloadPosition = reload.GetComponent<RectTransform>().TransformPoint(reload.GetComponent<RectTransform>().rect.position);
		int totalHeight = 0;
		// The extra gap is 25 on tall screens when reload is hidden. It is 30 on shorter screens
		// when reload is hidden and native ads are allowed. Otherwise it is 0.
		if(Screen.height >= 2560 && !reload.gameObject.activeSelf) {
			totalHeight += (int)20 + 5;
		}else if(Screen.height < 2560 && !reload.gameObject.activeSelf && Singleton<AdsManager>.Instance.canUseNative) {
			totalHeight += (int)20 + 10;
		}
		yPiece = reloadPosition.y + 42 + totalHeight;
        float sizePieces = sizeScreen[0] - 70;
		float totalScreen = sizeScreen[0];
		float distance1 = totalScreen/6;
		float distance2 = sizePieces/6;
		Vector3 threePosition1 = new Vector3(0 - (2*distance1), 0, 0 + (2*distance1) );
		Vector3 threePosition2 = new Vector3(35 - (2*distance2), 35, 35 + (2*distance2) );
		// Every slide starts from x = 500 at the slots' height.
		outPos = new List<Vector2>(){ new Vector2(500,yPiece), new Vector2(500,yPiece), new Vector2(500,yPiece) };
		endPosTutorial = new List<Vector2>(){ new Vector2(threePosition1[0],yPiece), new Vector2(threePosition1[1],yPiece), new Vector2(threePosition1[2],yPiece) };
		endPos = new List<Vector2>(){ new Vector2(threePosition2[0],yPiece), new Vector2(threePosition2[1],yPiece), new Vector2(threePosition2[2],yPiece) };

	}

	/// <summary>
	/// item is an orientation value, because piecesItems holds the orientations added by
	/// GeneratePiecesSerie. Remove deletes only the first match, so two pieces with the same
	/// orientation need two calls.
	/// </summary>
	public void RemovePiecesItems(int item) {
		
		if( piecesItems.Count > 0 ) {
			
			Singleton<MessagesPrinter>.Instance.PrintAMessage("FOUND ITEM TO REMOVE","print");
			if( piecesItems.Contains(item) ) {
				piecesItems.Remove( item );
				if( piecesItems.Count == 0 ) {
					Singleton<MessagesPrinter>.Instance.PrintAMessage("REGENERATE PIECES: because piecesItems is Empty","print");
					// Rotation is reset because SetPieceOrientation uses a relative Rotate.
					// Without the reset, the next set's angle would add to this one.
					foreach( GameObject piece in pieces ) {
						piece.transform.Find("piece_sprite").gameObject.transform.localPosition = new Vector2(0,0);
						piece.transform.Find("piece_sprite").rotation = Quaternion.Euler(0,0,0);
					}
                    if (Singleton<GameManager>.Instance.isTutorial)
                    {
                        // The tutorial moves to its next screen unless it is on screen 4. Outside
                        // the tutorial, a new set is generated at once.
                        if (Singleton<TutorialHandler>.Instance.TutorialScreen != 4)
                        {
                            Singleton<MessagesPrinter>.Instance.PrintAMessage("IS TUTORIAL: ShowButton", "log");
                            Singleton<TutorialHandler>.Instance.TutorialScreen++;
                            GameObject.Find("headerTutorial").GetComponent<TutorialEvents>().TypeAMessage();
                        }
                    }else {
                        Singleton<MessagesPrinter>.Instance.PrintAMessage("IS NOT TUTORIAL: AUTOGENAERATE PIECES", "log");
                        GeneratePiecesSerie(false);
                    }

				}else {
					// The set goes on while any remaining orientation still has a place on the
					// board.
					bool doesNeedToGenerate = true;
					foreach( int _item in piecesItems ) {
						if( board.GetComponent<AvailableSlicesHandler>().IsItemAvailable(_item) ) {
							doesNeedToGenerate = false;
							Singleton<MessagesPrinter>.Instance.PrintAMessage("FOUND AN ITEM: not game over","log");
							break;
						}
					}

					// No remaining piece fits, but the board's button is enabled. So the Stone
					// animation pulses to prompt that button instead of ending the game.
					if( doesNeedToGenerate && board.GetComponentInChildren<UnityEngine.UI.Button>().enabled ) {
						doesNeedToGenerate = false;
						if( !GameObject.Find("Stone").gameObject.GetComponent<Animator>().enabled ) {
							GameObject.Find("Stone").gameObject.GetComponent<Animator>().enabled = true;
						}
						GameObject.Find("Stone").gameObject.GetComponent<Animator>().SetTrigger("trigger_hand_pulse");
						Singleton<MessagesPrinter>.Instance.PrintAMessage("No more moves but we can use button","log");
					}

					if( doesNeedToGenerate ) {
						// SendMessage invokes a method named NoMoreMoves on the GameManager's
						// GameObject.
						Singleton<GameManager>.Instance.SendMessage("NoMoreMoves");
					}
				}

			}else {
				Singleton<MessagesPrinter>.Instance.PrintAMessage("ERROR OCCURRED: tried remove an unexisting item in array piecesItems","error");
			}

		}else {
			// In the tutorial an empty list is expected, so no error is printed.
			if( !Singleton<GameManager>.Instance.isTutorial ) {
				Singleton<MessagesPrinter>.Instance.PrintAMessage("ERROR OCCURRED: tried remove element from empty array piecesItems","error");
			}
		}
	}

	/// <summary>
	/// These parameterless wrappers let GeneratePiecesSerie be called by name, for example through
	/// Invoke, which cannot pass the bool.
	/// </summary>
	private void StartGeneratePiecesWithDelay_FALSE() {
		GeneratePiecesSerie(false);
	}
	private void StartGeneratePiecesWithDelay_TRUE() {
		GeneratePiecesSerie(true);
	}

	private int GetAnOrientationAvailable() {
		int orientation = board.GetComponent<AvailableSlicesHandler>().GetAnAvailableRandomItem();
		Singleton<MessagesPrinter>.Instance.PrintAMessage("ORiENTATION = " + orientation,"log");
		return orientation;
	}
	/// <summary>
	/// Each step is a clockwise turn of 60 degrees about z, so 2 gives -120. Values above 5, such
	/// as the marker 100, are logged and leave the sprite as it is. Because Rotate is relative, the
	/// sprite must start at zero rotation.
	/// </summary>
	private void SetPieceOrientation(GameObject piece,int orientationFrom0To5incluse) {
		if( orientationFrom0To5incluse>5 ) {
			Singleton<MessagesPrinter>.Instance.PrintAMessage("ERROR ROTATION PIECE", "error");
			return;
		}
		float rotationRequested = orientationFrom0To5incluse * -60;

		Singleton<MessagesPrinter>.Instance.PrintAMessage("ROTATION PIECE " + piece.name + "= " + rotationRequested,"log");
		piece.transform.Find("piece_sprite").Rotate(0,0,rotationRequested);
	}

	/// <summary>
	/// With isToRestore true, saved pieces are placed directly on their slots, and empty slots get
	/// no sprite and go off-screen. With it false, the rotations are reset and a new set is chosen
	/// by the tutorial script, a debug mode or the difficulty tier, then slid in. piecesItems is
	/// only appended to here, so it should be empty on entry.
	/// </summary>
	private void GeneratePiecesSerie(bool isToRestore) {
		cantMove = true;

		if(  isToRestore ) {
			
			Singleton<MessagesPrinter>.Instance.PrintAMessage("GENERATE PIECES FROM OLD GAME","log");
			// The tutorial uses the wider, centered slot positions.
			List<Vector2> posOfFinish = endPos;
			if( Singleton<GameManager>.Instance.isTutorial ) {
				posOfFinish = endPosTutorial;
			}

			for( int i = 0; i < pieces.Length; i++ ) {

				if( Singleton<GameManager>.Instance.colors_pieces[i] != 100 ) {
					pieces[i].GetComponentInChildren<SpriteRenderer>().sprite = Singleton<SpritesLoader>.Instance.Get_Piece(Singleton<GameManager>.Instance.colors_pieces[i]);
					orientations.SetValue( Singleton<GameManager>.Instance.orientation_pieces[i] ,i);
					SetPieceOrientation( pieces[i] , orientations[i] );
					pieces[i].transform.position = posOfFinish[i];
					piecesItems.Add(Singleton<GameManager>.Instance.orientation_pieces[i]);
				}else {
					pieces[i].GetComponentInChildren<SpriteRenderer>().sprite = null;
					// The marker is written back so that the slot is still seen as empty the next
					// time the set is saved or restored.
					Singleton<GameManager>.Instance.orientation_pieces.SetValue(100,i);
					orientations.SetValue( Singleton<GameManager>.Instance.orientation_pieces[i] ,i);
					pieces[i].transform.position = outPos[i];
				}
			}

			// Restored pieces are already in place and are not animated, so movement is allowed at
			// once.
			cantMove = false;
		}else {
			

			pieces[0].transform.Find("piece_sprite").gameObject.transform.localRotation = Quaternion.Euler(0,0,0);
			pieces[1].transform.Find("piece_sprite").gameObject.transform.localRotation = Quaternion.Euler(0,0,0);
			pieces[2].transform.Find("piece_sprite").gameObject.transform.localRotation = Quaternion.Euler(0,0,0);
			pieces[0].transform.localRotation = Quaternion.Euler(0,0,0);
			pieces[1].transform.localRotation = Quaternion.Euler(0,0,0);
			pieces[2].transform.localRotation = Quaternion.Euler(0,0,0);

			Singleton<MessagesPrinter>.Instance.PrintAMessage("GENERATE A NEW PIECES SERIE", "log");

			// Screens 1, 3 and 4 load scripted sets. Screen 2 moves the tutorial to screen 3 and
			// builds no pieces. Screen -1 is bumped to 0. Any other screen only prints its
			// message. Each early return skips the scaling and the slides, and cantMove stays
			// true.
			if( Singleton<GameManager>.Instance.isTutorial ) {
				if( Singleton<TutorialHandler>.Instance.TutorialScreen == 1 ) {
					SetGameManagerColorsAndOrientationForTutorial(Singleton<TutorialHandler>.Instance.Pieces_color_0,Singleton<TutorialHandler>.Instance.Pieces_orientation_0);
				}else if( Singleton<TutorialHandler>.Instance.TutorialScreen == 2 ) {
					Singleton<TutorialHandler>.Instance.TutorialScreen++;
					GameObject.Find("headerTutorial").GetComponent<TutorialEvents>().TypeAMessage();
					return;
				}else if( Singleton<TutorialHandler>.Instance.TutorialScreen == 3 ) {
					SetGameManagerColorsAndOrientationForTutorial(Singleton<TutorialHandler>.Instance.Pieces_color_1,Singleton<TutorialHandler>.Instance.Pieces_orientation_1);
				}else if( Singleton<TutorialHandler>.Instance.TutorialScreen == 4 ) {
					SetGameManagerColorsAndOrientationForTutorial(Singleton<TutorialHandler>.Instance.Pieces_color_2,Singleton<TutorialHandler>.Instance.Pieces_orientation_2);
				}else {
                    if (Singleton<TutorialHandler>.Instance.TutorialScreen == -1) {
                        Singleton<TutorialHandler>.Instance.TutorialScreen += 1;
                        return;
                    }else {
                        GameObject.Find("headerTutorial").GetComponent<TutorialEvents>().TypeAMessage();
                        return;
                    }
					
				}
				// The scripted values are read back from GameManager after
				// SetGameManagerColorsAndOrientationForTutorial has written them.
				for( int i = 0; i < pieces.Length; i++ ) {
					int colorIndex = Singleton<GameManager>.Instance.colors_pieces[i];
					Singleton<MessagesPrinter>.Instance.PrintAMessage("JUUUUX : COLOR PIECE TUTORIAL = " + colorIndex,"log");
					pieces[i].GetComponentInChildren<SpriteRenderer>().sprite = Singleton<SpritesLoader>.Instance.Get_Piece(colorIndex);
					int orientationIndex = Singleton<GameManager>.Instance.orientation_pieces[i];
					orientations.SetValue( orientationIndex , i);
					SetPieceOrientation( pieces[i] , orientations[i] );
					piecesItems.Add(Singleton<GameManager>.Instance.orientation_pieces[i]);
				}

			}else {
				// This is a copy, so removing the chosen entries gives distinct orientations
				// without changing the board's list.
				List<int> availableSlicesCloned = new List<int>(board.GetComponent<AvailableSlicesHandler>().availableSlices);

				// This debug branch gives every piece a distinct orientation that currently fits.
				// The color is the top color for the current Multiply unless IsSameColorsAlways is
				// off.
				if( Singleton<DebugManager>.Instance.IsPiecesPossiblesAlways ) {
					
					
					for( int x = 0; x < pieces.Length; x++ ) {
						int colorIndex = ReturnSpecificColor();
                        int randomIndex = Random.Range(0, availableSlicesCloned.Count);
                        if ( !Singleton<DebugManager>.Instance.IsSameColorsAlways ) {
							colorIndex = ReturnRandomColor();
						}
						Singleton<GameManager>.Instance.colors_pieces.SetValue(colorIndex,x);
						pieces[x].GetComponentInChildren<SpriteRenderer>().sprite = Singleton<SpritesLoader>.Instance.Get_Piece(colorIndex);
						// This branch takes a random entry of the copy and then removes it each
						// pass. It assumes at least three entries.
						int parameterRandom = availableSlicesCloned[randomIndex];
						availableSlicesCloned.RemoveAt(randomIndex);
						Singleton<GameManager>.Instance.orientation_pieces.SetValue(parameterRandom,x);
						orientations.SetValue( parameterRandom,x);
						SetPieceOrientation( pieces[x] , orientations[x] );
						piecesItems.Add(Singleton<GameManager>.Instance.orientation_pieces[x]);
					}

				}else if( Singleton<DebugManager>.Instance.IsToLost ) {
					
					// The debug loss set is color 1 for every piece, with orientation 0 for the
					// first piece and 3 for the other two.
					for( int x = 0 ; x < pieces.Length ; x++ ) {
						int colorIndex = 1;
						int orientation = 3;
						if( x == 0 ) {
							orientation = 0;
						}
						Singleton<GameManager>.Instance.colors_pieces.SetValue(colorIndex,x);
						pieces[x].GetComponentInChildren<SpriteRenderer>().sprite = Singleton<SpritesLoader>.Instance.Get_Piece(colorIndex);
						Singleton<GameManager>.Instance.orientation_pieces.SetValue(orientation,x);
						orientations.SetValue( orientation,x);
						SetPieceOrientation( pieces[x] , orientations[x] );
						piecesItems.Add(Singleton<GameManager>.Instance.orientation_pieces[x]);
					}

				}else if( Singleton<GameManager>.Instance.CurrentPoints <= Singleton<GameManager>.Instance.Difficulty[0] ) {
					
					Singleton<MessagesPrinter>.Instance.PrintAMessage("DIFFICULT 0", "log");
					for( int i = 0; i < pieces.Length; i++ ) {
						int availableSlicesParameter = Random.Range( 0 , availableSlicesCloned.Count );
						int colorIndex = ReturnRandomColor();
						Singleton<GameManager>.Instance.colors_pieces.SetValue(colorIndex,i);
						pieces[i].GetComponentInChildren<SpriteRenderer>().sprite = Singleton<SpritesLoader>.Instance.Get_Piece(colorIndex);
						int parameterRandom = availableSlicesCloned[availableSlicesParameter];
						availableSlicesCloned.RemoveAt(availableSlicesParameter);

						Singleton<MessagesPrinter>.Instance.PrintAMessage("IS reload pressed or level 0","log");

						Singleton<GameManager>.Instance.orientation_pieces.SetValue(parameterRandom,i);
						orientations.SetValue( parameterRandom,i);
						SetPieceOrientation( pieces[i] , orientations[i] );
						piecesItems.Add(Singleton<GameManager>.Instance.orientation_pieces[i]);
					}

				}else if( Singleton<GameManager>.Instance.CurrentPoints <= Singleton<GameManager>.Instance.Difficulty[1] ) {

					Singleton<MessagesPrinter>.Instance.PrintAMessage("DIFFICULT 1", "log");

					// One of the indexes 0, 1 and 2 is dropped at random. For example, randomIndex
					// 1 leaves {0, 2}, so pieces 0 and 2 get fitting orientations and piece 1 gets
					// any value from 0 to 5.
					List<int> randomApplyNULL = new List<int>(){0,1,2};
					int randomIndex = Random.Range(0,randomApplyNULL.Count);
					Singleton<MessagesPrinter>.Instance.PrintAMessage("RANDOM PIECE IS = " + randomIndex, "log");
					randomApplyNULL.RemoveAt(randomIndex);

					for( int i = 0; i < pieces.Length; i++ ) {
						int colorIndex = ReturnRandomColor();
						Singleton<GameManager>.Instance.colors_pieces.SetValue(colorIndex,i);
						pieces[i].GetComponentInChildren<SpriteRenderer>().sprite = Singleton<SpritesLoader>.Instance.Get_Piece(colorIndex);

						int positionSlice = 0;
						// IF USE RELOAD BUTTON
						if( GameObject.Find("Buttons_OnClick").GetComponent<Buttons_Click>().ReloadPressed ) {

							int rand = Random.Range( 0 , availableSlicesCloned.Count );
							Singleton<MessagesPrinter>.Instance.PrintAMessage("IS reload press", "log");
							positionSlice = availableSlicesCloned[rand];
							availableSlicesCloned.RemoveAt(rand);

						}else {
							// IF DONT USE RELOAD BUTTON
							Singleton<MessagesPrinter>.Instance.PrintAMessage("IS NOT reload press", "log");
							if( !randomApplyNULL.Contains(i) ) {
								// The integer Random.Range excludes its upper bound, so this
								// yields 0 to 5 whether or not the value fits.
								positionSlice = Random.Range(0,6);
							}else {
								int rand1 = Random.Range( 0 , availableSlicesCloned.Count );
								positionSlice = availableSlicesCloned[rand1];
								availableSlicesCloned.RemoveAt(rand1);
							}
							
						}

						Singleton<GameManager>.Instance.orientation_pieces.SetValue(positionSlice, i);
						orientations.SetValue( positionSlice,i);
						SetPieceOrientation( pieces[i] , orientations[i] );
						piecesItems.Add(Singleton<GameManager>.Instance.orientation_pieces[i]);
					}

				}else {
					
					Singleton<MessagesPrinter>.Instance.PrintAMessage("DIFFICULT 2", "log");

					// A value from 0 to 2 picks the one piece that is given a fitting orientation.
					// The other two pieces get unrestricted values.
					int randomApply = Random.Range(0,3);
					for( int i = 0; i < pieces.Length; i++ ) {
						int colorIndex = ReturnRandomColor();
						Singleton<GameManager>.Instance.colors_pieces.SetValue(colorIndex,i);
						pieces[i].GetComponentInChildren<SpriteRenderer>().sprite = Singleton<SpritesLoader>.Instance.Get_Piece(colorIndex);

						int positionSlice = 0;
						if( GameObject.Find("Buttons_OnClick").GetComponent<Buttons_Click>().ReloadPressed ) {

							Singleton<MessagesPrinter>.Instance.PrintAMessage("IS reload press", "log");
							// After a reload, piece i takes the board list's entry i in order, so
							// the first three available orientations are used without shuffling.
							positionSlice = board.GetComponent<AvailableSlicesHandler>().availableSlices[i];

						}else {

							Singleton<MessagesPrinter>.Instance.PrintAMessage("IS NOT reload press", "log");
							if( i != randomApply ) {
								positionSlice = Random.Range(0,6);
							}else {
								positionSlice = board.GetComponent<AvailableSlicesHandler>().GetAnAvailableRandomItem();
							}
							
						}

						Singleton<GameManager>.Instance.orientation_pieces.SetValue(positionSlice,i);
						orientations.SetValue( positionSlice,i);
						SetPieceOrientation( pieces[i] , orientations[i] );
						piecesItems.Add(Singleton<GameManager>.Instance.orientation_pieces[i]);
					}

				}
			}
			

			// The pieces go back to the base scale from Start before they slide in.
			pieces[0].transform.localScale = scaleArray[0];
			pieces[1].transform.localScale = scaleArray[0];
			pieces[2].transform.localScale = scaleArray[0];

			List<Vector2> posOfFinish = endPos;
			if( Singleton<GameManager>.Instance.isTutorial ) {
				posOfFinish = endPosTutorial;
			}
			// Each piece slides from the shared start point to its own slot. The last argument
			// grows per piece: 0.4, 0.6 and 0.8.
			Singleton<AnimationSingleton>.Instance.Slide(pieces[0].transform,outPos[0],posOfFinish[0],0.4f);
			Singleton<AnimationSingleton>.Instance.Slide(pieces[1].transform,outPos[1],posOfFinish[1],0.6f);
			Singleton<AnimationSingleton>.Instance.Slide(pieces[2].transform,outPos[2],posOfFinish[2],0.8f);
			GameObject.Find("Pieces").GetComponent<Pieces>().cantMove = false;
		}
	}

	/// <summary>
	/// Normal mode gives colors 0 to 2. In expert mode, Multiply values from 2 to 6 widen the
	/// exclusive upper bound to Multiply + 2, so Multiply 4 gives 0 to 5. Any other Multiply falls
	/// back to 0 to 2.
	/// </summary>
	private int ReturnRandomColor() {
		
		if( Singleton<GameManager>.Instance.IsExpertMode() ) {
			Debug.Log("IS EXPERT MODE");
			if( Singleton<GameManager>.Instance.Multiply == 2 ) {
				return Random.Range(0,4);
			}else if( Singleton<GameManager>.Instance.Multiply == 3 ) {
				return Random.Range(0,5);
			}else if( Singleton<GameManager>.Instance.Multiply == 4 ) {
				return Random.Range(0,6);
			}else if( Singleton<GameManager>.Instance.Multiply == 5 ) {
				return Random.Range(0,7);
			}else if( Singleton<GameManager>.Instance.Multiply == 6 ) {
				return Random.Range(0,8);
			}else {
				return Random.Range(0,3);
			}
		}else {
			Debug.Log("IS NORMAL MODE");
			return Random.Range(0,3);
		}
		
	}

	/// <summary>
	/// For Multiply values from 2 to 6 this returns Multiply + 1, the highest color that
	/// ReturnRandomColor can give in expert mode at that Multiply. For example, Multiply 3 gives 4.
	/// Any other Multiply gives 0.
	/// </summary>
	private int ReturnSpecificColor() {
		if( Singleton<GameManager>.Instance.Multiply == 2 ) {
			return 3;
		}else if( Singleton<GameManager>.Instance.Multiply == 3 ) {
			return 4;
		}else if( Singleton<GameManager>.Instance.Multiply == 4 ) {
			return 5;
		}else if( Singleton<GameManager>.Instance.Multiply == 5 ) {
			return 6;
		}else if( Singleton<GameManager>.Instance.Multiply == 6 ) {
			return 7;
		}else {
			return 0;
		}
	}

	/// <summary>
	/// Only the first three entries of each array are copied, so both arrays need at least three
	/// elements.
	/// </summary>
	private void SetGameManagerColorsAndOrientationForTutorial(int[] colors, int[] orientation) {
		for( int i = 0; i < 3; i++ ) {
			Singleton<GameManager>.Instance.colors_pieces.SetValue(colors[i] , i);
			Singleton<GameManager>.Instance.orientation_pieces.SetValue(orientation[i] , i);
		}
	}

	public void SetFinalPositionAfterAnimation() {
		// SendMessage calls Reload_isPressed on the Buttons_Click component's GameObject.
		GameObject.Find("Buttons_OnClick").GetComponent<Buttons_Click>().SendMessage("Reload_isPressed");
	}
	/// <summary>
	/// Clears the current set. Each Piece resets its position, and the sprites are made fully
	/// opaque and removed. Every GameManager slot is marked 100, the same empty-set marker that
	/// Start checks. piecesItems is emptied so that the next GeneratePiecesSerie starts from
	/// nothing.
	/// </summary>
	private void SetOUTPosition() {
		Singleton<MessagesPrinter>.Instance.PrintAMessage("SET OUT POS","log");
		pieces[0].GetComponent<Piece>().ResetPosition();
		pieces[1].GetComponent<Piece>().ResetPosition();
		pieces[2].GetComponent<Piece>().ResetPosition();

		// RESET PIECES COLORS
		Color changeColor = pieces[0].GetComponentInChildren<SpriteRenderer>().color;
		// The RGB of piece 0's color is kept and given to all three pieces with full alpha.
		changeColor.a = 1;
		foreach( GameObject piece in pieces ) {
			piece.GetComponentInChildren<SpriteRenderer>().color = changeColor;
			if( piece.GetComponentInChildren<SpriteRenderer>().sprite != null ) {
				piece.GetComponentInChildren<SpriteRenderer>().sprite = null;
			}
		}

		for( int i = 0 ; i<3 ; i++ ) {
			Singleton<GameManager>.Instance.colors_pieces.SetValue(100,i);
			Singleton<GameManager>.Instance.orientation_pieces.SetValue(100,i);
		}

		if( piecesItems.Count > 0 ) {
			piecesItems.Clear();
		}
	}

}
