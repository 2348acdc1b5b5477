/*
 * Keeps the size and position of the secondary screen frame and turns each change into an event. A
 * width or height change notifies and then raises ControlSizeChanged with both current dimensions;
 * an X or Y change likewise raises ControlPositionChanged with both coordinates. Unchanged values
 * raise nothing.
 */
using BeltaFen.Desktop.EventArgs;
using System;

namespace BeltaFen.Desktop.Models
{
    class SessionSettingsDomainModel : NamedDomainModel
    {
        /// <summary>
        /// All four start at 0, so assigning 0 first raises neither a notification nor an event.
        /// </summary>
        private int _secondaryScreenFrameWidth;
        private int _secondaryScreenFrameHeight;
        private int _secondaryScreenFrameLocationX;
        private int _secondaryScreenFrameLocationY;

        internal event EventHandler<MoveControlEventArgs> ControlPositionChanged;
        internal event EventHandler<ResizeControlEventArgs> ControlSizeChanged;

        public int SecondaryScreenFrameWidth
        {
            get
            {
                return _secondaryScreenFrameWidth;
            }
            set
            {
                if(_secondaryScreenFrameWidth != value)
                {
                    var oldValue = SecondaryScreenFrameWidth;
                    _secondaryScreenFrameWidth = value;
                    OnPropertyChanged(nameof(SecondaryScreenFrameWidth), oldValue, SecondaryScreenFrameWidth);
                    // This runs after the field is stored, so the event carries the new width. For
                    // example, changing width from 800 to 1024 with height 600 sends 1024 by 600.
                    ChangeSecondaryScreenFrameSize();
                }
            }
        }

        public int SecondaryScreenFrameHeight
        {
            get
            {
                return _secondaryScreenFrameHeight;
            }
            set
            {
                if (_secondaryScreenFrameHeight != value)
                {
                    var oldValue = SecondaryScreenFrameHeight;
                    _secondaryScreenFrameHeight = value;
                    OnPropertyChanged(nameof(SecondaryScreenFrameHeight), oldValue, SecondaryScreenFrameHeight);
                    // Setting width and then height sends two events, and the first one still
                    // carries the old height.
                    ChangeSecondaryScreenFrameSize();
                }
            }
        }

        public int SecondaryScreenFrameLocationX
        {
            get
            {
                return _secondaryScreenFrameLocationX;
            }
            set
            {
                if (_secondaryScreenFrameLocationX != value)
                {
                    var oldValue = SecondaryScreenFrameLocationX;
                    _secondaryScreenFrameLocationX = value;
                    OnPropertyChanged(nameof(SecondaryScreenFrameLocationX), oldValue, SecondaryScreenFrameLocationX);
                    ChangeSecondaryScreenFrameLocation();
                }
            }
        }

        public int SecondaryScreenFrameLocationY
        {
            get
            {
                return _secondaryScreenFrameLocationY;
            }
            set
            {
                if (_secondaryScreenFrameLocationY != value)
                {
                    var oldValue = SecondaryScreenFrameLocationY;
                    _secondaryScreenFrameLocationY = value;
                    OnPropertyChanged(nameof(SecondaryScreenFrameLocationY), oldValue, SecondaryScreenFrameLocationY);
                    // Both coordinates are sent even though only Y changed, so handlers need not
                    // keep the other one.
                    ChangeSecondaryScreenFrameLocation();
                }
            }
        }

        /// <summary>
        /// Reads the fields directly, so it reports whatever both values are at the moment of the
        /// call.
        /// </summary>
        private void ChangeSecondaryScreenFrameSize()
        {
            ControlSizeChanged?.Invoke(this, new ResizeControlEventArgs
            {
                Width = _secondaryScreenFrameWidth,
                Height = _secondaryScreenFrameHeight
            });
        }

        private void ChangeSecondaryScreenFrameLocation()
        {
            ControlPositionChanged?.Invoke(this, new MoveControlEventArgs
            {
                LocationX = _secondaryScreenFrameLocationX,
                LocationY = _secondaryScreenFrameLocationY
            });
        }
    }
}
