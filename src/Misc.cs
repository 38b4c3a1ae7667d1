using System;






namespace Project

{
    //StopWatch

    public class Timers

    {

      private static bool begin=true;

     

      private static System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();

    

private static System.Timers.Timer HTimer=new System.Timers.Timer();

      //表示开始计时的时间

       private static DateTime Start;

     //表示结束计时的时间

       private static TimeSpan Elapsed;

        

       private static event System.EventHandler<EventArgs> TimerStart;

        

       

       //开始计时

       //以Now为基准。

       public static void ResetTimer()

       {

           Start=new DateTime();

           Elapsed = new TimeSpan(0, 0, 0);

         

          // The elapsed time is measured from this moment. Clock reports zero until the first tick
          // after the reset.
          Start = System.DateTime.Now;

         

           timer.Enabled=true;

           // The handler is taken off before it is added, so timer_Tick runs once per tick however
           // often the clock is reset.
           timer.Tick-=new EventHandler(timer_Tick);
           timer.Tick+=new EventHandler(timer_Tick);

       }

       //用定时器来计时。

       static void timer_Tick(object sender, EventArgs e)

       {

            //计算当前时间与 Start 的差。

          Elapsed = System.DateTime.Now.Subtract(Start);

       
         

       }

       //停止计时

       public static void Stop()

       {

               // Stopping freezes Elapsed at its last tick value. Start is not cleared, so only
               // ResetTimer begins a new count.
               timer.Enabled = false;

               begin = false;

       }

      //一个bool值，表示游戏是否开始。

       public static bool IsBeginning

       {

           get { return begin; }

           set { begin = value; }

       }

       //返回经过的时间

         public static TimeSpan Clock()

       {

           return Elapsed;

       }


        

    }

	

	// 指示最佳下一步算法需要保持的界限

public class History

{
private static int[,] aHistoryEntryWhite=new int[128, 128]; // 白方走棋的历史表

        private static int[,] aHistoryEntryBlack = new int[128, 128]; // 黑方走棋的历史表

       // 清除素有节点

        public static void Clear()

        {

            // 清除以前的走棋连表

            for (int n = 0; n < 128; ++n)

                for (int j = 0; j < 128; ++j)

                {

                    aHistoryEntryWhite[n, j] = 0;

                    aHistoryEntryBlack[n, j] = 0;

                }

        }

        /// <summary>
        /// Scores build up for each colour and from/to pair until Clear is called. Both ordinals
        /// must be in 0..127, or the array access throws.
        /// </summary>
        public static void Record(Player.enmColour colour, int OrdinalFrom, int OrdinalTo, int Value)

        {

            // Any colour other than White goes into the Black table.
            if (colour == Player.enmColour.White)

                aHistoryEntryWhite[OrdinalFrom, OrdinalTo] += Value;

            else
                aHistoryEntryBlack[OrdinalFrom, OrdinalTo] += Value;

        }

        //从历史表中取出走法的分值

        public static int Retrieve(Player.enmColour colour, int OrdinalFrom, int OrdinalTo)

        {

            return (colour==Player.enmColour.White) ? aHistoryEntryWhite[OrdinalFrom, OrdinalTo] : aHistoryEntryBlack[OrdinalFrom, OrdinalTo];

        }





}
}
