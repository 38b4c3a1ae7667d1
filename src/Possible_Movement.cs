using System.Collections.Generic;


namespace Project
{
     /// <summary>
     /// Tracks one picked piece and its legal target squares, and drives the board lights through
     /// the parallel port.
     /// </summary>
     public class Possible_Movement
     {
          // Variables
          private int Placed_Piece;
          private int Picked_Piece;
          private bool lighting = true;

          // Collections
          private List<int> Possible_value = new List<int>();

          // Constructors
          public Possible_Movement ()
          {

          }
          // Rigistry
          public void Set_Picked_Piece (int value)
          {
               // Packs a 16-wide ordinal into an 8-wide one. For example, 35 gives 2*8+3 = 19.
               // This is exact only when value % 16 is below 8.
               Picked_Piece = (value / 16) * 8 + value % 16 ;

          }
          public int Piece_Placed
          {
               get
               {
                    return Placed_Piece;
               }
               set
               {
                    Placed_Piece = (value / 16) * 8 + value % 16;
               }
          }
          public List<int> PossibleMoves
          {
               get
               {
                    return Possible_value;
               }
               set
               {
                    Possible_value = value;

               }
          }
          public bool IsLighting
          {
               get
               {
                    return lighting;
               }
               set
               {
                    lighting = value;
               }
          }

          // MEthods
          public int Check_status ()
          {
               // Returns 0 and clears lighting when the piece lands on a listed square, goes back to
               // where it was picked, or the lights are switched off. Otherwise it returns 1. An
               // empty list always returns 1.
               int result = 1;
               // An unset placement of -1 is treated as square 1.
               Placed_Piece = Placed_Piece == -1 ? 1 : Placed_Piece;

               foreach (int value in Possible_value)
               {
                    if (value == Placed_Piece || Picked_Piece == Placed_Piece)
                    {
                         IsLighting = false;
                         result = 0;
                         break;
                    }
                    if (!Difficulty.LEDOn)
                    {
                         IsLighting = false;
                         result = 0;
                         break;
                    }
               }
               return result;
          }

          /// <summary>
          /// Waits one second, then writes the ordinal to port 888.
          /// </summary>
          public static void LED_Message (int val)
          {
               System.Threading.Thread.Sleep (1000);
               ParallelPort.Output (888, val);
          }
     
          /// <summary>
          /// Cycles the possible squares onto port 888 until lighting is cleared. It blocks the calling
          /// thread the whole time, and spins without output when the list is empty.
          /// </summary>
          public void LED_Output ()
          {
               while (IsLighting)
               {
                    foreach(int value in Possible_value)
                    {
                         ParallelPort.Output (888, value);
                         if(!IsLighting)
                              break;
                    }
               }

          }

     }
}
