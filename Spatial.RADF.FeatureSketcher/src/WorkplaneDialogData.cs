/*
 * Holds a workplane's origin, an Euler axis id and three angles as change-notifying properties for
 * WPF binding. Every double setter rounds the stored value to ten decimal places before raising
 * PropertyChanged with the property's own name. EulerAxisId is stored unchanged. Angle1 starts at
 * 1.0, while the other values start at zero.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.ComponentModel;
using Spatial.RADF.WPF;
using Spatial.RADF.CoreGui;
using Spatial.RADF.Core;
using Spatial.RADF.FeatureSketcher.Properties;
using radf_sketch_cli;

namespace Spatial.RADF.FeatureSketcher
{   
    public class WorkplaneDialogData : INotifyPropertyChanged
    {
        /// <summary>
        /// Null when no binding listens, which each setter checks before raising.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        public double OriginX
        {
            get { return dOriginX; }
            set {
                dOriginX = value;
                // Rounds through text. For example, 0.1 + 0.2, stored as 0.30000000000000004,
                // formats as "0.3000000000" and parses back as 0.3, while 0.00000000001 becomes
                // zero. Formatting and parsing both use the current culture, so the decimal
                // separator round-trips.
                string r = dOriginX.ToString("f10");
                dOriginX = Convert.ToDouble(r);
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("OriginX"));
                }
            }
        }

        public double OriginY
        {
            get { return dOriginY; }
            set
            {
                dOriginY = value;
                string r = dOriginY.ToString("f10");
                dOriginY = Convert.ToDouble(r);
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("OriginY"));
                }
            }
        }

        public double OriginZ
        {
            get { return dOriginZ; }
            set
            {
                dOriginZ = value;
                string r = dOriginZ.ToString("f10");
                dOriginZ = Convert.ToDouble(r);
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("OriginZ"));
                }
            }
        }

        /// <summary>
        /// Not rounded, unlike the double properties; any int is accepted.
        /// </summary>
        public int EulerAxisId
        {
            get { return iEulerAxisId; }
            set {
                iEulerAxisId = value;
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("EulerAxisId"));
                }
            }
        }

        public double Angle1
        {
            get { return dAngle1; }
            set
            {
                dAngle1 = value;
                string r = dAngle1.ToString("f10");
                dAngle1 = Convert.ToDouble(r);
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("Angle1"));
                }
            }
        }

        public double Angle2
        {
            get { return dAngle2; }
            set
            {
                dAngle2 = value;
                string r = dAngle2.ToString("f10");
                dAngle2 = Convert.ToDouble(r);
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("Angle2"));
                }
            }
        }

        public double Angle3
        {
            get { return dAngle3; }
            set
            {
                dAngle3 = value;
                string r = dAngle3.ToString("f10");
                dAngle3 = Convert.ToDouble(r);
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("Angle3"));
                }
            }
        }

        private double dOriginX;
        private double dOriginY;
        private double dOriginZ;
        private int iEulerAxisId;
        /// <summary>
        /// The initializer sets the field directly, so no rounding happens and no event is raised
        /// for this starting value.
        /// </summary>
        private double dAngle1 = 1.0;
        private double dAngle2;
        private double dAngle3;
    }
}
