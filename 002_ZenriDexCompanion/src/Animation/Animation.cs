/*
 * Drives a value over time. A WinForms timer ticks about every 16 ms, and each tick reads a
 * stopwatch that Start restarts. The tick hands the clamped elapsed milliseconds to the subclass's
 * Update and raises NewPosition with the result. AnimationManager avoids restarting a run that is
 * already heading to the same target, and RectangleAnimation eases each rectangle field on its
 * own.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace ZenriDex.Companion.Animation
{
    public abstract class Animation<T>
    {
        public event EventHandler<T> NewPosition;

        public T Origin { get; private set; }

        public T Destination { get; private set; }

        public bool IsRunning => _timer.Enabled;

        protected IEasingFunction Easing { get; }

        protected TimeSpan Duration { get; }

        /// <summary>
        /// Receives elapsed milliseconds since Start, capped at Duration, not a 0..1 fraction.
        /// Subclasses pass it on to the easing function together with Duration.
        /// </summary>
        protected abstract T Update(double position);

        protected Animation(IEasingFunction easing, TimeSpan duration)
        {
            Easing = easing;
            Duration = duration;

            _timer = new Timer();
            _timer.Interval = 16;
            _timer.Tick += Tick;

            _stopwatch = new Stopwatch();
        }

        public void Start(T origin, T destination)
        {
            Origin = origin;
            Destination = destination;

            // Restart zeroes the stopwatch, so calling Start during a run begins a fresh run from
            // the new origin.
            _stopwatch.Restart();
            _timer.Start();
        }

        public void Stop()
        {
            _timer.Stop();
        }

        private const int DesiredFPS = 60;

        private readonly Timer _timer;
        private readonly Stopwatch _stopwatch;

        private void Tick(object sender, EventArgs e)
        {
            // The timer stops here, but the tick still falls through, so the last event carries
            // the value at exactly Duration.
            if (_stopwatch.Elapsed >= Duration)
            {
                _timer.Stop();
            }

            var next = Update(Math.Min(_stopwatch.ElapsedMilliseconds, Duration.TotalMilliseconds));
            NewPosition?.Invoke(this, next);
        }
    }

    public class AnimationManager<T>
    {
        public AnimationManager(Animation<T> animation)
        {
            _animation = animation;
        }

        /// <summary>
        /// Destination comes first, then origin. A repeated call with the same destination during a
        /// run is ignored, and the run keeps its first origin.
        /// </summary>
        public void AnimateTo(T destination, T origin)
        {
            if (_animation.Destination.Equals(destination)
                && _animation.IsRunning)
            {
                return;
            }

            _animation.Start(origin, destination);
        }

        public void Stop()
        {
            _animation.Stop();
        }

        private readonly Animation<T> _animation;
    }

    internal class RectangleAnimation : Animation<Rectangle>
    {
        public RectangleAnimation(IEasingFunction easing, TimeSpan duration)
            : base(easing, duration)
        {
        }

        protected override Rectangle Update(double position)
        {
            // Each field is eased separately and floored. For example, Left going from 0 to 100
            // over 200 ms with LinearEase gives 25 at 50 ms.
            return new Rectangle
            {
                X      = (int)Math.Floor(Easing.GetPositionAtPoint(position, Origin.Left, Destination.Left - Origin.Left, Duration.TotalMilliseconds)),
                Y      = (int)Math.Floor(Easing.GetPositionAtPoint(position, Origin.Top,  Destination.Top  - Origin.Top,  Duration.TotalMilliseconds)),
                Width  = (int)Math.Floor(Easing.GetPositionAtPoint(position, Origin.Width,  Destination.Width  - Origin.Width,  Duration.TotalMilliseconds)),
                Height = (int)Math.Floor(Easing.GetPositionAtPoint(position, Origin.Height, Destination.Height - Origin.Height, Duration.TotalMilliseconds))
            };
        }
    }
}
