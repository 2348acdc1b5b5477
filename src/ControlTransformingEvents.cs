using System;

namespace BeltaFen.Desktop
{
    /// <summary>
    /// Static events connect captioner move and resize requests to the output text box without
    /// either side holding a reference to the other.
    /// </summary>
    public static class ControlTransformingEvents
    {
        /// <summary>
        /// Register move event. When triggered it moves the TextBoxOutPutScreen controller.
        /// </summary>
        public static event EventHandler OnCaptionerMoveEvent;
        
        /// <summary>
        /// Register resize event. When triggered it resizes the TextBoxOutPutScreen controller.
        /// </summary>
        public static event EventHandler OnCaptionerResizeEvent;

        /// <summary>
        /// Triggers move event for TextBoxOutPutScreen controller
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        public static void TriggerCaptionerMoveEvent(object sender, System.EventArgs args)
        {
            // The null check keeps the trigger from throwing when no handler is registered. The
            // value is read twice, so a handler removed in between on another thread could still
            // throw.
            if (OnCaptionerMoveEvent != null)
            {
                OnCaptionerMoveEvent(sender, args);
            }

        }

        /// <summary>
        /// Triggers resize event for TextBoxOutPutScreen controller
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        public static void TriggerCaptionerResizeEvent(object sender, System.EventArgs args)
        {
            // Same null check as the move trigger, with the same double read.
            if (OnCaptionerResizeEvent != null)
            {
                OnCaptionerResizeEvent(sender, args);
            }

        }

    }
}
