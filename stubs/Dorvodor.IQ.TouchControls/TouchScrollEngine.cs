// Stand-in for the kinetic-scroll part of the maker's TouchList: turns a finger drag into scroll
// steps and a flick into a decaying fling. The list exposes it as its scrollEngine field.
using System;
using System.Windows.Forms;

namespace Dorvodor.IQ.TouchControls
{
    public class TouchScrollEngine
    {
        private const int FlingInterval = 20;
        private const float MinimumFlingSpeed = 300f;
        private const float StopSpeed = 50f;
        private const float Friction = 0.92f;

        private readonly Timer timer;
        private bool down;
        private bool mouseMoved;
        private int downY;
        private int lastY;
        private int sampleY;
        private int sampleTicks;
        private float velocity;

        internal TouchScrollEngine()
        {
            this.Threshold = 10;
            this.GestureTimeout = 200;
            this.timer = new Timer();
            this.timer.Interval = FlingInterval;
            this.timer.Tick += this.Timer_Tick;
        }

        /// <summary>
        /// True once the finger moved more than the threshold since the last press; stays true
        /// until the next press, so mouse-up handlers can tell a drag from a tap.
        /// </summary>
        public bool MouseMoved
        {
            get { return this.mouseMoved; }
        }

        /// <summary>
        /// True while a fling (the scroll after a flick) is running.
        /// </summary>
        public bool Scrolling
        {
            get { return this.timer.Enabled; }
        }

        internal int Threshold { get; set; }

        internal int GestureTimeout { get; set; }

        /// <summary>
        /// Moves the content by the given pixels (positive = towards the end); returns false when
        /// nothing moved (at a bound).
        /// </summary>
        internal Func<int, bool> Scroll { get; set; }

        internal EventHandler ScrollStarted { get; set; }

        internal EventHandler ScrollEnded { get; set; }

        internal void MouseDown(int y)
        {
            if (this.timer.Enabled)
            {
                this.Stop();
            }

            this.down = true;
            this.mouseMoved = false;
            this.downY = y;
            this.lastY = y;
            this.sampleY = y;
            this.sampleTicks = Environment.TickCount;
        }

        internal void MouseMove(int y)
        {
            if (!this.down)
            {
                return;
            }

            if (!this.mouseMoved && Math.Abs(y - this.downY) > this.Threshold)
            {
                this.mouseMoved = true;
                this.lastY = y;
                this.Raise(this.ScrollStarted);
            }

            if (this.mouseMoved)
            {
                if (this.Scroll != null)
                {
                    this.Scroll(this.lastY - y);
                }

                this.lastY = y;
                if (Environment.TickCount - this.sampleTicks > this.GestureTimeout)
                {
                    this.sampleY = y;
                    this.sampleTicks = Environment.TickCount;
                }
            }
        }

        internal void MouseUp(int y)
        {
            if (!this.down)
            {
                return;
            }

            this.down = false;
            if (!this.mouseMoved)
            {
                return;
            }

            // The speed of the last stretch of the drag decides whether a fling follows.
            int elapsed = Environment.TickCount - this.sampleTicks;
            this.velocity = elapsed > 0 && elapsed <= 2 * this.GestureTimeout ? (this.sampleY - y) * 1000f / elapsed : 0f;
            if (Math.Abs(this.velocity) >= MinimumFlingSpeed)
            {
                this.timer.Enabled = true;
            }
            else
            {
                this.Raise(this.ScrollEnded);
            }
        }

        internal void Stop()
        {
            if (this.timer.Enabled)
            {
                this.timer.Enabled = false;
                this.Raise(this.ScrollEnded);
            }
        }

        internal void Dispose()
        {
            this.timer.Dispose();
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            int step = (int)(this.velocity * FlingInterval / 1000f);
            bool moved = step != 0 && this.Scroll != null && this.Scroll(step);
            this.velocity *= Friction;
            if (!moved || Math.Abs(this.velocity) < StopSpeed)
            {
                this.Stop();
            }
        }

        private void Raise(EventHandler handler)
        {
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
