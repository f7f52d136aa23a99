/*
 * Builds a tally of the pieces each side no longer has, shown as 2D note icons and, when mode is
 * 1, as 3D models on two side boards. setPositions first wipes every note slot, and in mode 1 the
 * 3D holders too. For each piece kind and side it then reads one digit from a string on the
 * Scriptings component of Script2, subtracts the current count, and passes the surplus to
 * RepeatActionAnalyze. That method marks consecutive note slots with a type code and spawns models
 * directly or through Cutted; it records where it stopped in pointerWP or pointerBP, so the next
 * kind continues after it. Finally setPositions maps each marked slot's type code to a texture.
 */
using UnityEngine;

[System.Serializable]
public class setDead : MonoBehaviour
{
	/// <summary>
	/// Model prefabs spawned on the side boards: p for type 0, n for type 1, r for type 2, b for
	/// type 3 and q for type 4, as chosen in RepeatActionAnalyze.
	/// </summary>
	public GameObject p;
	public GameObject q;
	public GameObject n;
	public GameObject r;
	public GameObject b;
	/// <summary>
	/// Note icons picked by typeHold at the end of setPositions: the txB* set goes to notePlace1
	/// slots and the txW* set to notePlace0 slots.
	/// </summary>
	public Texture2D txBB;
	public Texture2D txWB;
	public Texture2D txBP;
	public Texture2D txWP;
	public Texture2D txBN;
	public Texture2D txWN;
	public Texture2D txBK;
	public Texture2D txWK;
	public Texture2D txBQ;
	public Texture2D txWQ;
	public Texture2D txBR;
	public Texture2D txWR;
	/// <summary>
	/// Index where the last notePlace0 marking run stopped. It changes only when
	/// RepeatActionAnalyze breaks out, and it is the iStart for every white kind after pawns, so
	/// the call order in setPositions fixes the slot order.
	/// </summary>
	public int pointerWP = 0;
	/// <summary>
	/// Same as pointerWP, for notePlace1 and the color-false calls.
	/// </summary>
	public int pointerBP = 0;
	
	/// <summary>
	/// Places one copy of model in the holder tempGO: it tries child pl1, then pl2, then the first
	/// free of Place1 to Place8, taking the first whose deadPoint is not holded. That deadPoint
	/// gets killed set to the copy and holded set to true, so later calls skip it. If every
	/// candidate is held, nothing is spawned. With color true the copy is tinted from the
	/// RGBModelR/G/B prefs; with color false it first takes the material of the scene object
	/// black_rook_scaled_a8 and is then tinted from RGBModelRB/GB/BB.
	/// </summary>
	public virtual void Cutted( GameObject tempGO ,  GameObject model ,  string pl1 ,  string pl2 ,  bool color )
	{
		
		var obj = (GameObject)null;

		// Needs tempGO to have a child named pl1 carrying a deadPoint; Transform.Find returns null
		// otherwise and the member access throws.
		if( !((deadPoint)tempGO.transform.Find( pl1 ).GetComponent( typeof(deadPoint) )).holded )
		{
			// This component's rotation is only a placeholder here; the models_type branch below
			// overwrites it.
			obj = ( GameObject )Instantiate( model, tempGO.transform.Find( pl1 ).transform.position, transform.rotation );
			
			// Prefs hold 0–255 integers divided by 255f into Unity's 0–1 range. A missing key
			// gives 255, so full intensity; for example, a stored 128 becomes about 0.502.
			if( !color )
			{
				( ( Renderer )obj.GetComponent( typeof(Renderer) ) ).material = ( ( Renderer )GameObject.Find( "black_rook_scaled_a8" ).GetComponent( typeof(Renderer) ) ).material;
				( ( Renderer )obj.GetComponent( typeof(Renderer) ) ).material.color = new Color((PlayerPrefs.GetInt("RGBModelRB", 255)) / 255f,(PlayerPrefs.GetInt("RGBModelGB", 255)) / 255f,(PlayerPrefs.GetInt("RGBModelBB", 255)) / 255f,1);
			}
			else
			{
				( ( Renderer )obj.GetComponent( typeof(Renderer) ) ).material.color = new Color((PlayerPrefs.GetInt("RGBModelR", 255)) / 255f,(PlayerPrefs.GetInt("RGBModelG", 255)) / 255f,(PlayerPrefs.GetInt("RGBModelB", 255)) / 255f,1);
			}

		
			( ( deadPoint )tempGO.transform.Find( pl1 ).GetComponent( typeof(deadPoint) ) ).killed = obj;
			( ( Renderer )obj.GetComponent( typeof(Renderer) ) ).enabled = true;
			( ( deadPoint )tempGO.transform.Find( pl1 ).GetComponent( typeof(deadPoint) ) ).holded = true;
			// Orientation depends on the models_type pref. At 0 the model is tilted +90 on X,
			// otherwise −90. The Y turn is 226 or 317, and which color gets which is swapped
			// between the two settings.
			if( PlayerPrefs.GetInt("models_type", 0) == 0 )
			{
				if( color )
				{
					obj.transform.rotation = Quaternion.Euler( 90, 226, 0 );
				}
				else
				{
					obj.transform.rotation = Quaternion.Euler( 90, 317, 0 );
				}
			}
			else
			{
				if( color )
				{
					obj.transform.rotation = Quaternion.Euler( -90, 317, 0 );
				}
				else
				{
					obj.transform.rotation = Quaternion.Euler( -90, 226, 0 );
				}
			}
		}
		else
		{
			// Second choice. When pl1 and pl2 name the same slot, as in the type 4 calls, this
			// test repeats the first, so an occupied slot goes straight to the Place1–Place8
			// search.
			if( !((deadPoint)tempGO.transform.Find( pl2 ).GetComponent( typeof(deadPoint) )).holded )
			{
				obj = ( GameObject )Instantiate( model, tempGO.transform.Find( pl2 ).transform.position, transform.rotation );
				
				if( !color )
				{
					( ( Renderer )obj.GetComponent( typeof(Renderer) ) ).material = ( ( Renderer )GameObject.Find( "black_rook_scaled_a8" ).GetComponent( typeof(Renderer) ) ).material;
					( ( Renderer )obj.GetComponent( typeof(Renderer) ) ).material.color = new Color((PlayerPrefs.GetInt("RGBModelRB", 255)) / 255f,(PlayerPrefs.GetInt("RGBModelGB", 255)) / 255f,(PlayerPrefs.GetInt("RGBModelBB", 255)) / 255f,1);
				}
				else
				{
					( ( Renderer )obj.GetComponent( typeof(Renderer) ) ).material.color = new Color((PlayerPrefs.GetInt("RGBModelR", 255)) / 255f,(PlayerPrefs.GetInt("RGBModelG", 255)) / 255f,(PlayerPrefs.GetInt("RGBModelB", 255)) / 255f,1);
				}

				( ( deadPoint )tempGO.transform.Find( pl2 ).GetComponent( typeof(deadPoint) ) ).killed = obj;
				( ( Renderer )obj.GetComponent( typeof(Renderer) ) ).enabled = true;
				( ( deadPoint )tempGO.transform.Find( pl2 ).GetComponent( typeof(deadPoint) ) ).holded = true;
				if( PlayerPrefs.GetInt("models_type", 0) == 0 )
				{
					if( color )
					{
						obj.transform.rotation = Quaternion.Euler( 90, 226, 0 );
					}
					else
					{
						obj.transform.rotation = Quaternion.Euler( 90, 317, 0 );
					}
				}
				else
				{
					if( color )
					{
						obj.transform.rotation = Quaternion.Euler( -90, 317, 0 );
					}
					else
					{
						obj.transform.rotation = Quaternion.Euler( -90, 226, 0 );
					}
				}
			}
			else
			{
				// Fallback search over Place1 to Place8 in order; if all eight are held, the loop
				// ends with obj still null and no model is placed.
				for( var i = 1; i <= 8; i++ )
				{
					if( !((deadPoint)tempGO.transform.Find( ("Place" + i) ).GetComponent( typeof(deadPoint) )).holded )
					{
						obj = ( GameObject )Instantiate( model, tempGO.transform.Find( ("Place" + i) ).transform.position, transform.rotation );
						if( !color )
						{
							( ( Renderer )obj.GetComponent( typeof(Renderer) ) ).material = ( ( Renderer )GameObject.Find( "black_rook_scaled_a8" ).GetComponent( typeof(Renderer) ) ).material;
							( ( Renderer )obj.GetComponent( typeof(Renderer) ) ).material.color = new Color((PlayerPrefs.GetInt("RGBModelRB", 255)) / 255f,(PlayerPrefs.GetInt("RGBModelGB", 255)) / 255f,(PlayerPrefs.GetInt("RGBModelBB", 255)) / 255f,1);
						}
						else
						{
							( ( Renderer )obj.GetComponent( typeof(Renderer) ) ).material.color = new Color((PlayerPrefs.GetInt("RGBModelR", 255)) / 255f,(PlayerPrefs.GetInt("RGBModelG", 255)) / 255f,(PlayerPrefs.GetInt("RGBModelB", 255)) / 255f,1);
						}
						( ( deadPoint )tempGO.transform.Find( ("Place" + i) ).GetComponent( typeof(deadPoint) ) ).killed = obj;
						( ( Renderer )obj.GetComponent( typeof(Renderer) ) ).enabled = true;
						( ( deadPoint )tempGO.transform.Find( ("Place" + i) ).GetComponent( typeof(deadPoint) ) ).holded = true;
						if( PlayerPrefs.GetInt("models_type", 0) == 0 )
						{
							if( color )
							{
								obj.transform.rotation = Quaternion.Euler( 90, 226, 0 );
							}
							else
							{
								obj.transform.rotation = Quaternion.Euler( 90, 317, 0 );
							}
						}
						else
						{
							if( color )
							{
								obj.transform.rotation = Quaternion.Euler( -90, 317, 0 );
							}
							else
							{
								obj.transform.rotation = Quaternion.Euler( -90, 226, 0 );
							}
						}
						
						// Stop at the first free slot so only one copy is spawned.
						break;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Marks up to nine note slots from iStart, one per unit of the digit in mP minus
	/// mainObjectInt. Each marked slot gets trig and typeHold = type, in notePlace0 for color true
	/// or notePlace1 for color false. In mode 1 each marked slot also spawns a model on DiePointW
	/// or DiePointB. When the surplus runs out it stores the current index in pointerWP or
	/// pointerBP and stops. Convert.ToInt32 throws FormatException if mP is not an integer.
	/// </summary>
	public virtual void RepeatActionAnalyze( int mode ,  string mP ,  int iStart ,  int mainObjectInt ,  int type ,  bool color )
	{
		
		// The bound is inclusive: ii runs from iStart to iStart + 8, nine passes at most. With a
		// surplus of nine or more no break happens and the pointer keeps its old value.
		for( var ii = iStart; ii <= iStart + 8; ii++ )
		{
			// Remaining surplus for this pass. Example with mP "8", mainObjectInt 6, iStart 0: ii
			// 0 gives 2 and marks place1; ii 1 gives 1 and marks place2; ii 2 gives 0 and stores 2
			// as the pointer. A zero or negative surplus stops on the first pass, leaving the
			// pointer equal to iStart.
			if( (System.Convert.ToInt32( mP ) - mainObjectInt - (ii - iStart)) > 0 )
			{
				// Note slot names are 1-based, so index ii maps to place(ii + 1).
				if( color )
				{
					((deadPlace)((deadPlace)transform.Find( "notePlace0" ).transform.Find( ("place" + (ii + 1)) ).GetComponent( typeof(deadPlace) ))).trig = true;
					((deadPlace)((deadPlace)transform.Find( "notePlace0" ).transform.Find( ("place" + (ii + 1)) ).GetComponent( typeof(deadPlace) ))).typeHold = type;
					var ob = (GameObject)null;

					// Holder for the color-true models; GameObject.Find returns null if no active
					// object has this name.
					ob = GameObject.Find( "DiePointW" );

					// Only mode 1 touches 3D models; other modes update the note slots alone.
					if( mode == 1 )
					{					
						if(type==0)
						{
							// Type 0 does not go through Cutted: it only searches Place1 to Place8
							// and uses its own fixed rotation.
							for( var i = 1; i <= 8; i++ )
							{
								if( !((deadPoint)ob.transform.Find( ("Place" + i) ).GetComponent( typeof(deadPoint) )).holded )
								{
									var obj = (GameObject)Instantiate( p, ob.transform.Find( ("Place" + i) ).transform.position, transform.rotation );
									( ( deadPoint )ob.transform.Find( ("Place" + i) ).GetComponent( typeof(deadPoint) ) ).killed = obj;
									( ( Renderer )obj.GetComponent( typeof(Renderer) ) ).enabled = true;
									( ( deadPoint )ob.transform.Find( ("Place" + i) ).GetComponent( typeof(deadPoint) ) ).holded = true;	
									// Y stays at 90 for both models_type values; only the sign of
									// the X tilt changes.
									if( PlayerPrefs.GetInt("models_type", 0) == 0 )	
										obj.transform.rotation = Quaternion.Euler( 90, 90, 0 );
									else
										obj.transform.rotation = Quaternion.Euler( -90, 90, 0 );	
									if( !color )
									{
										( ( Renderer )obj.GetComponent( typeof(Renderer) ) ).material = ( ( Renderer )GameObject.Find( "black_rook_scaled_a8" ).GetComponent( typeof(Renderer) ) ).material;
										( ( Renderer )obj.GetComponent( typeof(Renderer) ) ).material.color = new Color((PlayerPrefs.GetInt("RGBModelRB", 255)) / 255f,(PlayerPrefs.GetInt("RGBModelGB", 255)) / 255f,(PlayerPrefs.GetInt("RGBModelBB", 255)) / 255f,1);
									}
									else
									{
										( ( Renderer )obj.GetComponent( typeof(Renderer) ) ).material.color = new Color((PlayerPrefs.GetInt("RGBModelR", 255)) / 255f,(PlayerPrefs.GetInt("RGBModelG", 255)) / 255f,(PlayerPrefs.GetInt("RGBModelB", 255)) / 255f,1);
									}
									// One model per marked slot.
									break;
								}
							}
						}
						else
						if(type==1)
						{
							// Each other type has its own preferred holder slots: 1 uses
							// Place10/Place15, 3 uses Place11/Place14, 2 uses Place9/Place16, and
							// 4 uses Place13 alone. Overflow goes to Place1–Place8 inside Cutted.
							Cutted( ob, n, "Place10", "Place15", true );
						}
						else						
						if(type==3)
						{
							Cutted( ob, b, "Place11", "Place14", true );
						}
						else
						if(type==2)
						{
							Cutted( ob, r, "Place9", "Place16", true );
						}
						else						
						if(type==4)
						{
							Cutted( ob, q, "Place13", "Place13", true );
						}
												
					}
				}
				else
				{
					((deadPlace)((deadPlace)transform.Find( "notePlace1" ).transform.Find( ("place" + (ii + 1)) ).GetComponent( typeof(deadPlace) ))).trig = true;
					((deadPlace)((deadPlace)transform.Find( "notePlace1" ).transform.Find( ("place" + (ii + 1)) ).GetComponent( typeof(deadPlace) ))).typeHold = type;
					// Color-false side: the same steps against notePlace1 and DiePointB.
					var ob = GameObject.Find( "DiePointB" );
					if( mode == 1 )
					{
						if(type==0)
						{
							for( var i = 1; i <= 8; i++ )
							{
								if( !((deadPoint)ob.transform.Find( ("Place" + i) ).GetComponent( typeof(deadPoint) )).holded )
								{
									var obj = (GameObject)Instantiate( p, ob.transform.Find( ("Place" + i) ).transform.position, transform.rotation );
									( ( deadPoint )ob.transform.Find( ("Place" + i) ).GetComponent( typeof(deadPoint) ) ).killed = obj;
									( ( Renderer )obj.GetComponent( typeof(Renderer) ) ).enabled = true;
	
									// Within this branch color is false, so the
									// black_rook_scaled_a8 material and the RGBModelRB/GB/BB tint
									// apply.
									if( !color )
									{
										( ( Renderer )obj.GetComponent( typeof(Renderer) ) ).material = ( ( Renderer )GameObject.Find( "black_rook_scaled_a8" ).GetComponent( typeof(Renderer) ) ).material;
										( ( Renderer )obj.GetComponent( typeof(Renderer) ) ).material.color = new Color((PlayerPrefs.GetInt("RGBModelRB", 255)) / 255f,(PlayerPrefs.GetInt("RGBModelGB", 255)) / 255f,(PlayerPrefs.GetInt("RGBModelBB", 255)) / 255f,1);
									}
									else
									{
										( ( Renderer )obj.GetComponent( typeof(Renderer) ) ).material.color = new Color((PlayerPrefs.GetInt("RGBModelR", 255)) / 255f,(PlayerPrefs.GetInt("RGBModelG", 255)) / 255f,(PlayerPrefs.GetInt("RGBModelB", 255)) / 255f,1);
									}	
									
									( ( deadPoint )ob.transform.Find( ("Place" + i) ).GetComponent( typeof(deadPoint) ) ).holded = true;
									if( PlayerPrefs.GetInt("models_type", 0) == 0 )
										obj.transform.rotation = Quaternion.Euler( 90, 90, 0 );
									else
										obj.transform.rotation = Quaternion.Euler( -90, 90, 0 );				
									break;
								}
							}
						}
						else
						if(type==1)
						{
							// Passing false makes Cutted apply the same material and tint; the
							// slot pairs match the color-true calls.
							Cutted( ob, n, "Place10", "Place15", false );
						}
						else						
						if(type==3)
						{
							Cutted( ob, b, "Place11", "Place14", false );
						}
						else
						if(type==2)
						{
							Cutted( ob, r, "Place9", "Place16", false );
						}
						else						
						if(type==4)
						{
							Cutted( ob, q, "Place13", "Place13", false );
						}
					}
				}
			}
			else
			{
				// Surplus exhausted: ii is the first slot this run did not mark, so the next kind
				// for this side starts there.
				if(color)
				{				
					pointerWP = ii;
					
				}
				else
				{
					pointerBP = ii;

				}
				break;
			}
		}
	}
	
	/// <summary>
	/// Rebuilds both notes from scratch. It clears place1–place16 in notePlace0 and notePlace1, and
	/// in mode 1 also Place1–Place16 on both side boards. It then runs RepeatActionAnalyze for
	/// pawns, knights, bishops, rooks and queens of each side, and flags a game end when both
	/// pointers are 15. Last, it assigns the note textures. All counts come from the Scriptings
	/// component on the object named Script2.
	/// </summary>
	public virtual void setPositions( int mode )
	{		
		// The reset must come first, because RepeatActionAnalyze only sets trig and never clears
		// it; without it, marks from an earlier call would stay.
		for( int ii = 0; ii <= 15; ii++ )
		{
			((GUITexture)((deadPlace)transform.Find( "notePlace0" ).transform.Find( ("place" + (ii + 1)) ).GetComponent( typeof(deadPlace) )).GetComponent( typeof(GUITexture) )).texture = null;
			((deadPlace)((deadPlace)transform.Find( "notePlace0" ).transform.Find( ("place" + (ii + 1)) ).GetComponent( typeof(deadPlace) ))).trig = false;
			// The holders are cleared only in mode 1, the same mode in which RepeatActionAnalyze
			// spawns models.
			if( mode == 1 )
			{
				var ob = (GameObject)null;

				ob = GameObject.Find( "DiePointW" );
				((deadPoint)ob.transform.Find( ("Place" + (ii + 1).ToString().ToString()) ).GetComponent( typeof(deadPoint) )).Clear();

			}
		}
		for( int ii = 0; ii <= 15; ii++ )
		{
			((GUITexture)((deadPlace)transform.Find( "notePlace1" ).transform.Find( ("place" + (ii + 1)) ).GetComponent( typeof(deadPlace) )).GetComponent( typeof(GUITexture) )).texture = null;
			((deadPlace)((deadPlace)transform.Find( "notePlace1" ).transform.Find( ("place" + (ii + 1)) ).GetComponent( typeof(deadPlace) ))).trig = false;
			if( mode == 1 )
			{
				var ob = (GameObject)null;

				ob = GameObject.Find( "DiePointB" );
				((deadPoint)ob.transform.Find( ("Place" + (ii + 1).ToString().ToString()) ).GetComponent( typeof(deadPoint) )).Clear();

			}
		}
		// Takes the single character at lastToRead as the maximum, so only 0–9 fit; Substring
		// throws ArgumentOutOfRangeException if lastToRead is at or past the end of the string.
		var maxPawnsWLocal = ((Scriptings)GameObject.Find( "Script2" ).GetComponent( typeof(Scriptings) )).maxPawnsW;
		maxPawnsWLocal = maxPawnsWLocal.Substring( ((Scriptings)GameObject.Find( "Script2" ).GetComponent( typeof(Scriptings) )).lastToRead, 1 );
		
		// Pawns always start at slot 0, and the pointer they leave becomes the start for the next
		// white kind.
		RepeatActionAnalyze( mode, maxPawnsWLocal, 0, ((Scriptings)GameObject.Find( "Script2" ).GetComponent( typeof(Scriptings) )).pawns[0], 0, true);
		
		
		var maxPawnsBLocal = ((Scriptings)GameObject.Find( "Script2" ).GetComponent( typeof(Scriptings) )).maxPawnsB;
		maxPawnsBLocal = maxPawnsBLocal.Substring( ((Scriptings)GameObject.Find( "Script2" ).GetComponent( typeof(Scriptings) )).lastToRead, 1 );
		
		RepeatActionAnalyze( mode, maxPawnsBLocal, 0, ((Scriptings)GameObject.Find( "Script2" ).GetComponent( typeof(Scriptings) )).pawns[1], 0, false);
		
		var maxKnightsWLocal = ((Scriptings)GameObject.Find( "Script2" ).GetComponent( typeof(Scriptings) )).maxKnightsW;
		maxKnightsWLocal = maxKnightsWLocal.Substring( ((Scriptings)GameObject.Find( "Script2" ).GetComponent( typeof(Scriptings) )).lastToRead, 1 );
		
		// Knights continue from pointerWP, so their slots follow the pawns'. The knight, bishop,
		// rook and queen calls chain the same way with type codes 1, 3, 2 and 4 in that order.
		RepeatActionAnalyze( mode, maxKnightsWLocal, pointerWP, ((Scriptings)GameObject.Find( "Script2" ).GetComponent( typeof(Scriptings) )).knights[0], 1, true);
		
		var maxKnightsBLocal = ((Scriptings)GameObject.Find( "Script2" ).GetComponent( typeof(Scriptings) )).maxKnightsB;
		maxKnightsBLocal = maxKnightsBLocal.Substring( ((Scriptings)GameObject.Find( "Script2" ).GetComponent( typeof(Scriptings) )).lastToRead, 1 );
		
		RepeatActionAnalyze( mode, maxKnightsBLocal, pointerBP, ((Scriptings)GameObject.Find( "Script2" ).GetComponent( typeof(Scriptings) )).knights[1], 1, false);
		
		var maxBishopsWLocal = ((Scriptings)GameObject.Find( "Script2" ).GetComponent( typeof(Scriptings) )).maxBishopsW;
		maxBishopsWLocal = maxBishopsWLocal.Substring( ((Scriptings)GameObject.Find( "Script2" ).GetComponent( typeof(Scriptings) )).lastToRead, 1 );
		
		RepeatActionAnalyze( mode, maxBishopsWLocal, pointerWP, ((Scriptings)GameObject.Find( "Script2" ).GetComponent( typeof(Scriptings) )).bishops[0], 3, true);
		
		var maxBishopsBLocal = ((Scriptings)GameObject.Find( "Script2" ).GetComponent( typeof(Scriptings) )).maxBishopsB;
		maxBishopsBLocal = maxBishopsBLocal.Substring( ((Scriptings)GameObject.Find( "Script2" ).GetComponent( typeof(Scriptings) )).lastToRead, 1 );
		
		RepeatActionAnalyze( mode, maxBishopsBLocal, pointerBP, ((Scriptings)GameObject.Find( "Script2" ).GetComponent( typeof(Scriptings) )).bishops[1], 3, false);
		
		var maxRooksWLocal = ((Scriptings)GameObject.Find( "Script2" ).GetComponent( typeof(Scriptings) )).maxRooksW;
		maxRooksWLocal = maxRooksWLocal.Substring( ((Scriptings)GameObject.Find( "Script2" ).GetComponent( typeof(Scriptings) )).lastToRead, 1 );
		
		RepeatActionAnalyze( mode, maxRooksWLocal, pointerWP, ((Scriptings)GameObject.Find( "Script2" ).GetComponent( typeof(Scriptings) )).rooks[0], 2, true);
		
		var maxRooksBLocal = ((Scriptings)GameObject.Find( "Script2" ).GetComponent( typeof(Scriptings) )).maxRooksB;
		maxRooksBLocal = maxRooksBLocal.Substring( ((Scriptings)GameObject.Find( "Script2" ).GetComponent( typeof(Scriptings) )).lastToRead, 1 );
		
		RepeatActionAnalyze( mode, maxRooksBLocal, pointerBP, ((Scriptings)GameObject.Find( "Script2" ).GetComponent( typeof(Scriptings) )).rooks[1], 2, false );
		
		var maxQueensWLocal = ((Scriptings)GameObject.Find( "Script2" ).GetComponent( typeof(Scriptings) )).maxQueensW;
		maxQueensWLocal = maxQueensWLocal.Substring( ((Scriptings)GameObject.Find( "Script2" ).GetComponent( typeof(Scriptings) )).lastToRead, 1 );
		
		RepeatActionAnalyze( mode, maxQueensWLocal, pointerWP, ((Scriptings)GameObject.Find( "Script2" ).GetComponent( typeof(Scriptings) )).queens[0], 4, true);
		
		var maxQueensBLocal = ((Scriptings)GameObject.Find( "Script2" ).GetComponent( typeof(Scriptings) )).maxQueensB;
		maxQueensBLocal = maxQueensBLocal.Substring( ((Scriptings)GameObject.Find( "Script2" ).GetComponent( typeof(Scriptings) )).lastToRead, 1 );
		
		RepeatActionAnalyze( mode, maxQueensBLocal, pointerBP, ((Scriptings)GameObject.Find( "Script2" ).GetComponent( typeof(Scriptings) )).queens[1], 4, false);
		
		// Both pointers equal 15 after all eight calls; this sets gameover and clears checkmate on
		// Scriptings.
		if( pointerWP == 15 && pointerBP == 15 )
		{
		    ((Scriptings)GameObject.Find( "Script2" ).GetComponent( typeof(Scriptings) )).gameover = true;
		    ((Scriptings)GameObject.Find( "Script2" ).GetComponent( typeof(Scriptings) )).checkmate = false;
		}

		// Covers place1–place15 only, so place16 keeps the null texture from the reset above.
		for( var slot = 0; slot < 15; slot++ )
		{
			// The scan relies on marks running contiguously from place1 and stops at the first
			// unmarked slot.
			if(!((deadPlace)((deadPlace)transform.Find( "notePlace1" ).transform.Find( ("place" + (slot + 1)) ).GetComponent( typeof(deadPlace) ))).trig)
			{
				break;
			}
			var type = ((deadPlace)((deadPlace)transform.Find( "notePlace1" ).transform.Find( ("place" + (slot + 1)) ).GetComponent( typeof(deadPlace) ))).typeHold;
			// typeHold is mapped to an icon through these groups. This method itself writes only 0
			// to 4, and a value in none of the groups leaves the slot with no texture.
			if( type == 0 || type == 6 || type == 10)
			{
				((GUITexture)transform.Find( "notePlace1" ).transform.Find( ("place" + (slot + 1)) ).GetComponent( typeof(GUITexture) )).texture = txBP;
			}
			else if( type == 1 || type == 11 ) 
			{ 
			 	((GUITexture)transform.Find( "notePlace1" ).transform.Find( ("place" + (slot + 1)) ).GetComponent( typeof(GUITexture) )).texture = txBN;
			}
			else if( type == 2 || type == -2 || type == 16 || type == 12 )
			{
				((GUITexture)transform.Find( "notePlace1" ).transform.Find( ("place" + (slot + 1)) ).GetComponent( typeof(GUITexture) )).texture = txBR;		
			}
			else if( type == 3 || type == 13 ) 
			{ 
				((GUITexture)transform.Find( "notePlace1" ).transform.Find( ("place" + (slot + 1)) ).GetComponent( typeof(GUITexture) )).texture = txBB;
			}
			else if( type == 4 || type == 14 ) 
			{ 
				((GUITexture)transform.Find( "notePlace1" ).transform.Find( ("place" + (slot + 1)) ).GetComponent( typeof(GUITexture) )).texture = txBQ;
			}
			else if( type == 5 || type == -3 || type == 15 || type == 17 ) 
			{ 
				((GUITexture)transform.Find( "notePlace1" ).transform.Find( ("place" + (slot + 1)) ).GetComponent( typeof(GUITexture) )).texture = txBK;
			}
		}

		// Same scan for notePlace0, using the txW* icons.
		for( var slot = 0; slot < 15; slot++ )
		{
			if(!((deadPlace)((deadPlace)transform.Find( "notePlace0" ).transform.Find( ("place" + (slot + 1)) ).GetComponent( typeof(deadPlace) ))).trig)
			{
				break;
			}
			var type = ((deadPlace)((deadPlace)transform.Find( "notePlace0" ).transform.Find( ("place" + (slot + 1)) ).GetComponent( typeof(deadPlace) ))).typeHold;
			 if( type == 0 || type == 6 || type == 10 )
			{
				((GUITexture)transform.Find( "notePlace0" ).transform.Find( ("place" + (slot + 1)) ).GetComponent( typeof(GUITexture) )).texture = txWP;
			}
			else if( type == 1 || type == 11 ) 
			{ 
			 	((GUITexture)transform.Find( "notePlace0" ).transform.Find( ("place" + (slot + 1)) ).GetComponent( typeof(GUITexture) )).texture = txWN;
			}
			else if( type == 2 || type == -2 || type == 16 || type == 12 )
			{
				((GUITexture)transform.Find( "notePlace0" ).transform.Find( ("place" + (slot + 1)) ).GetComponent( typeof(GUITexture) )).texture = txWR;		
			}
			else if( type == 3 || type == 13 ) 
			{ 
				((GUITexture)transform.Find( "notePlace0" ).transform.Find( ("place" + (slot + 1)) ).GetComponent( typeof(GUITexture) )).texture = txWB;
			}
			else if( type == 4 || type == 14 ) 
			{ 
				((GUITexture)transform.Find( "notePlace0" ).transform.Find( ("place" + (slot + 1)) ).GetComponent( typeof(GUITexture) )).texture = txWQ;
			}
			else if( type == 5 || type == -3 || type == 15 || type == 17 ) 
			{ 
				((GUITexture)transform.Find( "notePlace0" ).transform.Find( ("place" + (slot + 1)) ).GetComponent( typeof(GUITexture) )).texture = txWK;
			}
		}
	}
	
	/// <summary>
	/// Empty; the component does no work until setPositions is called.
	/// </summary>
	public virtual void Start()
	{
		
	}
	
	public virtual void Main()
	{
		
	}

}
