using System;
using System.Timers;
using System.Threading;
using System.Collections.Generic;
using Project.ChessEngine;
using System.Windows.Forms;
namespace Project
{
	/// <summary>
	/// Turns board sensor input into moves for the human (white) side and hands black's input to
	/// the robot; move state is mostly static, so instances share it.
	/// </summary>
	public class LoadMain
	{
		//declaring variable
		
		private static TimeSpan Start;
		private static TimeSpan End;
		private string PieceName;
        /// <summary>
        /// Squares reachable by the lifted piece in the 0x88-style index (rank*16+file); the last
        /// entry is always the pick square itself.
        /// </summary>
        private static List<int> m_Possible = new List<int>();
        /// <summary>
        /// Same squares as m_Possible but in rank*8+file form, as sent to the LED port.
        /// </summary>
        private static List<int> PortValue = new List<int>();
		private static bool IsWhite;
		private static bool IsKill;
		private static bool hasPick = false;

		private static int promotionSquare;
		//Promotion Event 
		public   delegate void delegatetypePromotion();
		public static event delegatetypePromotion Promotion;
		
		private bool is_Promotion;
		private bool isCastle;
		private bool KCastle;
		
		
		public static event DelegateTypeGameOver gameover;
		public delegate void DelegateTypeGameOver();

		public delegate void delegatetypeGame_BoardPositionChangedHandler();
		public delegate void delegatetypePlayer_MoveConsideredHandler();
		public delegate void delegatetypePlayer_ThinkingBeginningHandler();
		public delegate void delegatetypeWinBoardMessageHandler(string strMessage);
		public delegate void delegatetypeWinBoardStandardHandler();
	
		
		private Square m_squareFrom = null;

		private Possible_Movement possibleMovement = new Possible_Movement();
		private Cheating Cheater = new Cheating();
		private Moves m_movesPossible = new Moves();
		/// <summary>
		/// -1 means no piece is currently lifted; PlaceValue uses the same convention.
		/// </summary>
		private int PickValue = -1;
		private int PlaceValue = -1;
		private Square m_squareLastFrom = null;
		private Square m_squareLastTo = null;
		//values used to hold the cheating infortmation 
		private string moveDescription = null;
		private int killedValue = -1;
		private bool startposition = false;
		//Default Constructor
		public LoadMain()
			{
			// Hook up event handlers for both players. The methods for game.PlayerWhite and
			// game.PlayerBlack do the same thing.
			game.PlayerWhite.MoveConsidered += new Player.delegatetypePlayerEvent(Player_MoveConsidered);
			game.PlayerBlack.MoveConsidered += new Player.delegatetypePlayerEvent(Player_MoveConsidered);
			game.PlayerWhite.ThinkingBeginning += new Player.delegatetypePlayerEvent(Player_ThinkingBeginning);
			game.PlayerBlack.ThinkingBeginning += new Player.delegatetypePlayerEvent(Player_ThinkingBeginning);
			//Raised when Engine is done thinking
			Player.BlackDone +=new Player.delegatetypePlayerEvent(Player_BlackDone);
			//Raise when move is made and position is changed
			game.BoardPositionChanged += new game.delegatetypeGameEvent(Game_BoardPositionChanged);
			//Raised when user has choose promotion name
			PromotionScreen.Done += new PromotionScreen.delegatetypePromotionDone(PromotionScreen_Done);
			//Import information
			PlaceValue = -1;
            IsWhite= true;
			IsKill = false;
			is_Promotion = false;
			isCastle = false;
			KCastle = false;
			m_Possible.Clear();
			}	
		/// <summary>
		/// Removes the handlers the constructor added, so a game that has left no longer reacts
		/// to the engine's or the promotion screen's events.
		/// </summary>
		public void RemoveHandlers()
			{
			game.PlayerWhite.MoveConsidered -= new Player.delegatetypePlayerEvent(Player_MoveConsidered);
			game.PlayerBlack.MoveConsidered -= new Player.delegatetypePlayerEvent(Player_MoveConsidered);
			game.PlayerWhite.ThinkingBeginning -= new Player.delegatetypePlayerEvent(Player_ThinkingBeginning);
			game.PlayerBlack.ThinkingBeginning -= new Player.delegatetypePlayerEvent(Player_ThinkingBeginning);
			Player.BlackDone -= new Player.delegatetypePlayerEvent(Player_BlackDone);
			game.BoardPositionChanged -= new game.delegatetypeGameEvent(Game_BoardPositionChanged);
			PromotionScreen.Done -= new PromotionScreen.delegatetypePromotionDone(PromotionScreen_Done);
			}
		//Event raised from the promotion screen
		private void PromotionScreen_Done()
			{
				
				// PlacePiece stored the promotion square in PromotionSquare.
				PromotionMove(PromotionSquare,PromotionScreen.MoveNameSelected);
				
			}
		//Event raised when engine is done thinking!
		private void Player_BlackDone()
			{
				Robot robot = new Robot();
				robot.Player_BlackDone();
					}
	
		//Event raised when player is thining 
		private void Player_MoveConsidered()
			{
				LoadMain.delegatetypePlayer_MoveConsideredHandler m = 
					new LoadMain.delegatetypePlayer_MoveConsideredHandler(Player_MoveConsideredHandler);
				}
	
		private void Player_MoveConsideredHandler()
			{
				
				if (game.ShowThinking && game.PlayerToPlay.IsThinking && 
					(! game.PlayerToPlay.IsPondering))
					{
						//remember the square the engine is thinking of moving from
						if (game.PlayerToPlay.CurrentMove != null)
							{
								m_squareLastFrom = game.PlayerToPlay.CurrentMove.From;
							}
					}
	
				if ( game.ShowThinking && game.PlayerToPlay.IsThinking && (! game.PlayerToPlay.IsPondering))
					{
						//remember where the engine is thinking of moving to 
						//if "show thinking" is true, and the player is actually thinking (else no need to)
	
						//only update if there is a move
						if (game.PlayerToPlay.CurrentMove != null)
							{
								m_squareLastTo = game.PlayerToPlay.CurrentMove.To;
							}
					}
				}
	
			//Player is thinking 
			private void Player_ThinkingBeginning()
				{
					LoadMain.delegatetypePlayer_ThinkingBeginningHandler m = 
						new LoadMain.delegatetypePlayer_ThinkingBeginningHandler(Player_ThinkingBeginningHandler);
				}

		private void Player_ThinkingBeginningHandler()
		 {
			}
	
		private void Game_BoardPositionChanged()
			{
				LoadMain.delegatetypeGame_BoardPositionChangedHandler m = 
					new LoadMain.delegatetypeGame_BoardPositionChangedHandler(Game_BoardPositionChangedHandler);
				m();
			}
		
		
		private void Game_BoardPositionChangedHandler()
			{
				//Reset the moves information.
				m_squareFrom = null;
				m_movesPossible = new Moves();
			}
		
		private void WinBoard_InputReceived(string strMessage)
			{
				LoadMain.delegatetypeWinBoardMessageHandler m = new LoadMain.delegatetypeWinBoardMessageHandler(HandleWinBoardInputReceivedMessage);
			}
		
		
		private void HandleWinBoardInputReceivedMessage(string strMessage)
			{
				WinBoard.ProcessInputEvent(strMessage);
			}
	
	
	
		private void WinBoard_OutputSent(string strMessage)
			{
				LoadMain.delegatetypeWinBoardMessageHandler m = new LoadMain.delegatetypeWinBoardMessageHandler(HandleWinBoardOutputSentMessage);

			}
		
		private void HandleWinBoardOutputSentMessage(string strMessage)
			{
			}
	
		
		private void WinBoard_Quit()
			{
				LoadMain.delegatetypeWinBoardStandardHandler m = new LoadMain.delegatetypeWinBoardStandardHandler(HandleWinBoardQuit);
			}
		
		private void HandleWinBoardQuit()
			{
			}

		////       Public Properties         ////
		public static bool IsWhiteTurn
		{
			get { return IsWhite; }
			set { IsWhite = value; }
		}

		public static TimeSpan PickTime
		{
			get { return Start; }
			set { Start = value; }
		}
		public static TimeSpan PlaceTime
		{
			get { return End; }
		}

		public int WhitePick
		{
			get { return PickValue; }
			set { PickValue = value; }
		}
		public int WhitePlace
		{
			get { return PlaceValue; }
			set { PlaceValue = value; }
		}
		public static bool IsKilled
		{
			get { return IsKill; }
			set { IsKill = value; }
		}

		public string Piece_Name
		{
			get { return PieceName; }
			set { PieceName = value; }
		}
		public List<int> AvailableSquares
		{
			get { return m_Possible; }
			set { m_Possible = value; }
		}
		public bool PromotionCheck
		{
			get { return is_Promotion; }
			set { is_Promotion = value; }
		}
		public bool CheatState
		{
			get { return Cheater.NewChange; }
		}
		
		public bool Castle
		{
			get { return isCastle; }
			set { isCastle = value; }
		}

		// This method take the input from the board and process it accordingly to determine whether 
		// the move has be legal in the case of human player or it is just cheating,
		// in case of Robot it just move to how the robot has moved .
		public void GetInput(string value)
			{
				// White is always the human; any other input while IsWhite is false goes to the
				// robot, and the pick and place state is cleared afterwards.
				if (IsWhite)	
				
				Human_Player(value);
				else 
					{
						Robot.RobotTurn(value);
						PickValue = -1; PlaceValue = -1;
					}
			
			}
		
		// This is the where all the process is happens
		public void Human_Player(string value)
			{
			//if the cheat mode is on then run this
				if (Cheater.cheat_mode)
					{
				
						// Raise the flag for a new change to occur 
						Cheater.NewChange = true;
						
						//Parse the value that has come in without spaces
						string prefix = value[0].ToString();
						// The LED thread is only started when the lifted piece has legal moves, so
						// it may never run.
						Thread ledThread = new Thread(new ThreadStart(possibleMovement.LED_Output));
						// The last character of the message is dropped before parsing; a leading
						// "~" marks a lift, and its absence marks a drop.
						value = value.Substring(0, value.Length - 1);

						// A lift counts as a fresh pick only when nothing is lifted and no
						// reachable squares are pending.
						if (m_Possible.Count.Equals(0) & prefix.Equals("~") & PickValue.Equals(-1))
						

						// for the case user input pick a piece and then sets it down
							{
							PickValue = Convert.ToInt16(value.Substring(1, value.Length - 1));
							// A fresh lift starts a new move, so a capture lifted and put back
							// earlier is no longer pending.
							IsKill = false;
							// call the method that take care of the picking
							PickPiece(PickValue);
							// A pick on square 0 is sent to the port as -1.
							possibleMovement.Set_Picked_Piece((PickValue == 0) ? -1 : PickValue);
							
							// Call the method that display all the possible move by LEds
							if (m_Possible.Count >= 1)
								{
								possibleMovement.IsLighting = true;
								possibleMovement.PossibleMoves = PortValue;
								ledThread.Start();
								}

							}
						else if (m_Possible.Count >= 1 & prefix.Equals("~"))
						// for the case user input a piece to pick after a move has been selected
						if (Check_PlaceValue(Convert.ToInt16(value.Substring(1, value.Length - 1))))
								{
								// The castling description is stored from the king's move, so this
								// second lift must be the rook.
								if(moveDescription == "O-O" || moveDescription == "O-O-O")
								{
									
									MessageBox.Show("castle");
									PickValue = Convert.ToInt16(value.Substring(1, value.Length - 1));
									if(moveDescription == "O-O") 
										Piece_Name = "WhiteKingsRook";
									else Piece_Name = "WhiteQueensRook";
									
									}
									
									else
									{
									IsKill = true;
									killedValue = Convert.ToInt16(value.Substring(1, value.Length - 1));
									
									MessageBox.Show("Cont");
									}
									
								}
								
								else
								{
								
								if (IsKill)
								{
								Square k = Board.GetSquare(Convert.ToInt16(value.Substring(1, value.Length - 1)));
								Piece p = k.Piece;
						       Cheater.cheat(value + "x",true); //Square Attached with value
								 Cheater.NewChange = false;
								}
								
								else
								{
						       Cheater.cheat(value + "x",true); //Square Attached with value
								 Cheater.NewChange = false;
									
								}
							}
						
						else if (m_Possible.Count > 0 & ! prefix.Equals("~"))
						// For the case user input place a piece after a move
							{
							// For the case user place back the piece in the original position
							if (Convert.ToInt16(value) == m_Possible[m_Possible.Count - 1] )

								{
								PlaceValue = Convert.ToInt16(value);
								ReleasePiece(PlaceValue);
								possibleMovement.IsLighting = false;
								m_Possible.Clear();
								PortValue.Clear();
								PickValue = -1; PlaceValue = -1;
								}
							else if (Check_PlaceValue(Convert.ToInt16(value)))
								{
							if  (!isCastle)
							{
								PlaceValue = Convert.ToInt16(value);
								PlacePiece(PlaceValue);
								 
								// After a move the placed square becomes the pick, so the next
								// lift is compared against it.
								PickValue = (PlaceValue == 0) ? -1 : PlaceValue;
								possibleMovement.Piece_Placed = PlaceValue;
								possibleMovement.IsLighting = false;
								PortValue.Clear();
							}
								else
								{
								// During castling the king move is only made once the rook is
								// dropped.
								PlaceValue = Convert.ToInt16(value);
								CastleMove();
								m_Possible.Clear();
							
								}
								}
								
								else
									{
									// A drop outside the reachable squares puts the piece back and
									// reports the lift and drop squares, plus the captured square
									// if one was lifted.
									ReleasePiece(PickValue);
									possibleMovement.IsLighting = false;
									PortValue.Clear();
									if (!isCastle) m_Possible.Clear();
									if (!IsKill)
									{
										Cheater.cheat("~" + PickValue + "x"
												   , true);
									Cheater.cheat(value + "x"
												  , true);
									}
									else
									{
									Cheater.cheat("~" + PickValue + "x"
												  , true);
									Cheater.cheat(value + "x"
												  , true);
									Cheater.cheat("~" + killedValue + "x"
												  , true);
									}
									Cheater.NewChange = false;
									}

							}

						else if (m_Possible.Count <= 1 && !prefix.Equals("~"))

							{
							if (!PickValue.Equals(-1))
								{
								// The piece went back to the square it came from, so nothing is
								// reported.
								if (PickValue.Equals(Convert.ToInt16(value)))
									{
									PlaceValue = Convert.ToInt16(value);
									ReleasePiece(PlaceValue);
									PlaceValue = -1; PickValue = -1;
									}

								else
									{
									ReleasePiece(PickValue);
									Cheater.cheat("~" + PickValue + "x"
												  , true);
									Cheater.cheat(value + "x"
												  , true);
									Cheater.NewChange = false;
									PlaceValue = -1; PickValue = -1;
									}
								}

							else
							{
								
								// in case not a painting in a square
							Square square = Board.GetSquare(Convert.ToInt16(value));
							// A drop with nothing lifted is reported only when the square index
							// gives no Square.
							if (square == null )
								{
								Cheater.cheat(value + "x",true);
								Cheater.NewChange = false;
								}
							}
							}

						else if (m_Possible.Count.Equals(1) & prefix.Equals("~") & ! PickValue.Equals(-1))
						// for the case user input just a move and directly input pick a piece
						// that the error in the cheating mode
							{

						Cheater.cheat(value + "x",true); 
						}

						}
			// For the case it is just a normal code 
				else if(!Cheater.cheat_mode)
				{
				
				if (!startposition)
        				Cheater.cheat(value,true);
				else
					Cheater.cheat(value,true);
				
				PickValue = -1; PlaceValue = -1;
				Cheater.NewChange = false;
				startposition = false;
				}
				}
		
		
		// checks whether the value is in the list of possible values
		private bool Check_PlaceValue(int id)
			{
				// For a normal move the pick square also counts as valid; during a capture only
				// the lifted victim's square counts.
				bool isValid = false;
				
				foreach (int item in m_Possible)
				{
				if (!isCastle)
					{
                        if (!IsKill)
                        {
                            if (item == id | PickValue == id)
                            {
                                isValid = true;
                                break;
                            }
                        }
                        else
                        {
                            if (id == killedValue)
                            {
                                isValid = true;
                                break;
                            }

                        }
					}
					else
					{
					if (moveDescription == "O-O")
					{
					// For king-side castling only squares 5 and 7 are accepted, and for queen-side
					// only 3 and 0 (rank 0, rank*16+file).
					if ( id == 5 || id == 7)
						{
						isValid = true;
						break;
						}
					
					
					}
					else if (moveDescription == "O-O-O")
					{
					if ( id == 3 || id == 0)
						{
						isValid = true;
						break;
						}
					
					
					}
					
					}
				}

				return isValid;
			}

		// create  a list of possible move and filter it into the original 
		// sixteenth based array to the eight based array that the PIC register is use to
		// which is for the LEDs called PortValue
		public List<int> RenderPossible()
			{
				foreach( Move item in m_movesPossible)
				{
				// Example: target rank 2, file 3 gives 35 in the 16-wide index and 19 in the
				// 8-wide port index.
				m_Possible.Add(item.To.Rank*16+item.To.File);
				PortValue.Add(item.To.Rank*8 + item.To.File);
				}
				m_Possible.Add(PickValue);
				// Converts the pick square from 16-wide to 8-wide: pick 35 gives (35/16)*8 + 35%16
				// = 19.
				PortValue.Add((PickValue/16)*8 + PickValue%16);
				// With LED hints off, only the pick square is lit.
				if(! Difficulty.LEDOn)
				{
				PortValue.Clear();
				PortValue.Add((PickValue/16)*8 + PickValue%16);
				}
				
				return m_Possible;
				

			}


		// Place piece is where the realized part of which the piece has to move or 
		//the cheating has to happen 
		public void PlacePiece(int address)
			{
				// Input is ignored while the engine is searching on its own turn; pondering is
				// suspended instead.
				if (game.PlayerToPlay.IsThinking && ! game.PlayerToPlay.IsPondering) return;
			game.SuspendPondering();
				Square SquareToPlace = Board.GetSquare(address);
				Piece PieceToPlay = SquareToPlace.Piece;
				// A drop is only taken as a move when the target square is empty or holds an enemy
				// piece.
				if (PieceToPlay == null || (PieceToPlay != null && PieceToPlay.Player.Colour != game.PlayerToPlay.Colour))
					// Loop through all possible moves - see if any of them will move the piece
					// to the square where it was placed.
					{
						bool IsDrop = false;
						Move.enmName moveName = Move.enmName.NullMove;
						// Promotion moves share one target square with several names; the first
						// one raises Promotion, and PromotionMove makes the real move later.
						foreach( Move mv in m_movesPossible)
							{
								if (mv.To == SquareToPlace)
									{
										if (!IsDrop)
											{
												switch (mv.Name)
												{
												case Move.enmName.PawnPromotionQueen:
												case Move.enmName.PawnPromotionRook:
												case Move.enmName.PawnPromotionKnight:
												case Move.enmName.PawnPromotionBishop:
												//if it is a promotion event 
												IsDrop = true;
												PromotionCheck = true;
												PromotionSquare = address;
												Piece_Name = null;
												moveDescription = mv.Description;
												
												Promotion();
												
												break;
												}
												
											}
										// moveName stays NullMove, so once a promotion is flagged
										// this branch runs only for a move with that name.
										if (!IsDrop || mv.Name == moveName)
											{
											Piece_Name = null;
											//checking for castling
											if(mv.Description == "O-O" || mv.Description == "O-O-O")
											{
											// Castling waits for the rook to move as well, so the
											// move is not made here.
											isCastle = true;
											moveDescription = mv.Description;
											}
											else 
											{
									  m_squareFrom = null;
						   m_movesPossible = new Moves();
											Piece_Name = null;
						   game.MakeAMove(mv.Name,mv.Piece,mv.To);
						   TimerCheck();
						   moveDescription = mv.Description;
						   m_Possible.Clear();
									// Handing the turn to the robot means later input goes to
									// Robot.RobotTurn.
									IsWhite = false;
												// The check and mate announcement runs on its own
												// thread, so the voice output does not block input.
												Thread statusThread = new Thread(new ThreadStart(GameStatus));
										        statusThread.Start();
									}
					       					    }
			
								break;
						    	}
							}
					}
			
			else
			{
			m_squareFrom = null;
			m_movesPossible = new Moves();
			}
						
						game.ResumePondering();
						}
			

		// this is call for the castle move which will run the 
		//whole process again but on a different value
		public void CastleMove()
			{
				if (moveDescription == "O-O" || moveDescription == "O-O-O")
				if ( isCastle)
				{
				// The king's target square is 6 for O-O and 2 for O-O-O, in rank 0.
				Square SquareToPlace =  Board.GetSquare(6);
				if (moveDescription == "O-O-O")SquareToPlace = Board.GetSquare(2);
				Piece PieceToPlay = SquareToPlace.Piece;
			
			
				 foreach( Move mv in m_movesPossible)
					{
								
							if (mv.To == SquareToPlace)
							
							{
							Piece_Name = null;
							SquareToPlace = null;
						m_squareFrom = null;
						m_movesPossible = new Moves();
									moveDescription = null;
									isCastle = false;
							TimerCheck();
						   
						   game.MakeAMove(mv.Name, mv.Piece, mv.To);
						   IsWhite = false;
						   new Thread(new ThreadStart(GameStatus)).Start();
							  }
						}
						
						
						}
			}
			
			// Call for the promotion piece after a user specifying for which kind of promotionis happen
		public void PromotionMove(int address,Move.enmName Name)
			{
				Square SquareToPlace = Board.GetSquare(address);
			
			
				
				 foreach( Move mv in m_movesPossible)
					{
								
							if (mv.To == SquareToPlace)
							
							if (mv.Name ==Name)
							
							{
							
							TimerCheck();
						   game.MakeAMove(mv.Name,mv.Piece,mv.To);
						   IsWhite = false;
						    m_movesPossible.Clear();
							m_Possible.Clear();
							break;
							  }
						}
						
			}
			// Call for the pick methods 
		public void PickPiece(int PieceID)
			{
				if (game.PlayerToPlay.IsThinking && ! game.PlayerToPlay.IsPondering) return;
			game.SuspendPondering();
			hasPick = true;
			


					
						if (m_squareFrom == null)

							{
						Square SquareFrom = Board.GetSquare(PieceID);
								Piece PieceToDrag = SquareFrom.Piece;
								// Only the side to move may lift a piece; lifting a black piece is
								// reported without taking the pick state.
								if ((PieceToDrag != null) && (PieceToDrag.Player.Colour == game.PlayerToPlay.Colour))
									{
										m_squareFrom = SquareFrom;
										m_movesPossible = new Moves();
										PieceToDrag.GenerateLegalMoves(m_movesPossible);
										//get the PieceName(type of piece ) )
										Piece_Name = PieceToDrag.MID;
										//Render the possible list
										RenderPossible();
						
									}
									
									
									else if (PieceToDrag!= null && PieceToDrag.Player.Colour == game.PlayerBlack.Colour)
									
									{
									m_squareFrom = null;
									m_movesPossible = new Moves();
						Cheater.cheat("~" + PieceID + "x",false);
						Cheater.NewChange = false;
									}
									
									
									
									else
									{
									 m_squareFrom = null;
									m_movesPossible = new Moves();
						// A lift from an empty square is reported and the pick is cleared.
						startposition = true;
						
						Cheater.cheat("~" + PieceID + "x",true);
						Cheater.NewChange = false;
						PickValue = -1;
						}
					
					}
					
				}

		// unlocking the position  when user want to 
		//place back the tile
		public void ReleasePiece(int address)
			{
				if (game.PlayerToPlay.IsThinking && ! game.PlayerToPlay.IsPondering) return;
				game.SuspendPondering();
				Square SquareToDrop = Board.GetSquare(address);
				Piece PieceToDrop = SquareToDrop.Piece;
			
				// The lifted move is cancelled only when the piece on this square is the same
				// object that was picked.
				if (PieceToDrop != null && m_squareFrom != null && PieceToDrop == m_squareFrom.Piece)
				{
				m_squareFrom = null;
				m_movesPossible = new Moves();
	
				}
				
				game.ResumePondering();  
				
			}
		
		//Responsible to give the user feedback of the check mate and the slite by the sound effect
			public void GameStatus()
				{
				// This runs after MakeAMove, so the last history entry is the human's move;
				// EnemyStatus describes the robot's position.
				Move mv = game.MoveHistory.Last;
				switch (mv.EnemyStatus)
					{
						case Player.enmStatus.InCheck:
						Voice.SoundEffect(3);
						Voice.PlayVoice("Robot in Check.");
						break;
						case Player.enmStatus.InCheckMate:
						Voice.SoundEffect(3);
						Voice.PlayVoice("Check Mate ,Robot Loss the Game.");
						// gameover has no null check, so it must have a subscriber before a game
						// can end.
						gameover();
						break;
						case Player.enmStatus.InStaleMate:
						Voice.SoundEffect(3);
						Voice.PlayVoice("Game drwan, End of the Game.");
						gameover();
						break;
						case Player.enmStatus.Normal:
						Voice.SoundEffect(1);
						Voice.PlayVoice("Robot turn");
						break;
						 }

				}



		public static bool HasPick
			{
				get { return hasPick; }
			}
					
			// restart the timer for a new turn
		public void  TimerCheck()
			{
				// The turn timer is restarted only when the user timer option is off.
				if(! Difficulty.LevelMode)
					{
					Timers.Stop();	
					Timers.IsBeginning = true;
					}
			}
		public static int PromotionSquare
			{
				get { return promotionSquare;}
				set { promotionSquare = value;}
			}
		}
		
		

}
