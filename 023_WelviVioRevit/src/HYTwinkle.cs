using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.Revit.DB;

namespace WelviVio.Revit
{
    /// <summary>
    /// 闪烁: makes the elements of Ids blink in View, lit and unlit by turns on a timer, from Start
    /// until Stop.
    /// </summary>
    public class HYTwinkle : IDisposable
    {
        private readonly Timer m_timer = new Timer { Interval = 500 };

        public HYTwinkle()
        {
            Ids = new List<ElementId>();
            m_timer.Tick += (sender, e) => IsLit = !IsLit;
        }

        public Autodesk.Revit.DB.View View { get; set; }

        public List<ElementId> Ids { get; set; }

        /// <summary>Whether the elements are shown lit now.</summary>
        public bool IsLit { get; private set; }

        public void Start()
        {
            IsLit = true;
            m_timer.Start();
        }

        public void Stop()
        {
            m_timer.Stop();
            IsLit = false;
        }

        public void Dispose()
        {
            Stop();
            m_timer.Dispose();
        }
    }
}
