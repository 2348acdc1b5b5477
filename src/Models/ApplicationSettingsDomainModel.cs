/*
 * Keeps the caption screen's appearance settings and tells listeners which one changed. Every
 * setter hands the new value to SetProperty from NamedDomainModel. A typed event follows only when
 * that call returns true, and it carries the value just assigned. ShowFooter has no typed event,
 * so only the general notification reports it.
 */
using BeltaFen.Desktop.EventArgs;
using System;
using System.Drawing;

namespace BeltaFen.Desktop.Models
{
    /// <summary>
    /// Colours, font and footer of the caption screen. Each change raises PropertyChanged and then
    /// its typed event.
    /// </summary>
    internal class ApplicationSettingsDomainModel : NamedDomainModel
    {
        /// <summary>
        /// These defaults hold until a setter runs; setting them here raises no event.
        /// </summary>
        private Color backgroundColor = Color.Black;
        private Color foregroundColor = Color.White;
        private Color frameColor = Color.Gray;
        private string fontName = "Arial";
        private int fontWeight = 24;
        private bool showFooter = true;

        internal event EventHandler<BackgroundColorChangedEventArgs> BackgroundColorChanged;
        internal event EventHandler<ForegroundColorChangedEventArgs> ForegroundColorChanged;
        internal event EventHandler<FrameColorChangedEventArgs> FrameColorChanged;
        internal event EventHandler<FontChangedEventArgs> FontChanged;

        public Color BackgroundColor
        {
            get => backgroundColor;
            set
            {
                if (SetProperty(ref backgroundColor, value))
                    BackgroundColorChanged?.Invoke(this, new BackgroundColorChangedEventArgs { BackgroundColor = value });
            }
        }

        public Color ForegroundColor
        {
            get => foregroundColor;
            set
            {
                if (SetProperty(ref foregroundColor, value))
                    ForegroundColorChanged?.Invoke(this, new ForegroundColorChangedEventArgs { ForegroundColor = value });
            }
        }

        public Color FrameColor
        {
            get => frameColor;
            set
            {
                if (SetProperty(ref frameColor, value))
                    FrameColorChanged?.Invoke(this, new FrameColorChangedEventArgs { FrameColor = value });
            }
        }

        public string FontName
        {
            get => fontName;
            set
            {
                // FontName and FontWeight share FontChanged, and each sets only its own field of
                // the args. The other field is left as FontChangedEventArgs initialises it, so a
                // handler needing both values should read them from the sender.
                if (SetProperty(ref fontName, value))
                    FontChanged?.Invoke(this, new FontChangedEventArgs { FontName = value });
            }
        }

        public int FontWeight
        {
            get => fontWeight;
            set
            {
                // A weight change travels in the same FontChanged event as a name change. Handlers
                // tell the two apart only by which field of the args was set.
                if (SetProperty(ref fontWeight, value))
                    FontChanged?.Invoke(this, new FontChangedEventArgs { FontWeight = value });
            }
        }

        public bool ShowFooter
        {
            get => showFooter;
            set => SetProperty(ref showFooter, value);
        }
    }
}
