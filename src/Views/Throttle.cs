/*
 * Debounces calls: each Tick restarts a WinForms timer, so the target runs once, on the UI thread,
 * after the interval passes with no further Tick. With the default 100 ms, Ticks at 0, 50 and 90
 * ms give one call near 190 ms.
 */
using System;
using System.Windows.Forms;

#nullable disable
namespace BeltaFen.Desktop.Views
{

    public class Throttle
    {
        private readonly Action Target;
        private readonly Timer Timer;

        public Throttle(Action target) : this(target, 100) { }

        public Throttle(Action target, int intervalMilliseconds)
        {
            Target = target;

            Timer = new Timer()
            {
                Interval = intervalMilliseconds
            };

            Timer.Tick += Timer_Tick;
        }

        public void Tick()
        {
            Timer.Stop();
            Timer.Start();
        }

        private void Timer_Tick(object sender, System.EventArgs e)
        {
            // Stopping first makes each burst fire only once.
            Timer.Stop();
            Target.Invoke();
        }
    }
}
