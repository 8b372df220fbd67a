/*
 * Holds data types for WPF binding. ComboElement pairs an id with a name for list controls.
 * InputTransformDialogData stores an origin, a Euler axis id and three angles. Each of its double
 * setters rounds the value to ten decimal places and then raises PropertyChanged with the
 * property's name, so bound controls refresh.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using Spatial.RADF.Core;

namespace Spatial.RADF.WPF
{
    public class ComboElement
    {
        public int Id { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Controls that show items through ToString display only Name; a null Name formats as an
        /// empty string.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}",Name);
        }
    }

    public class InputTransformDialogData : INotifyPropertyChanged
    {
        private double dOriginX = 0.0;
        private double dOriginY = 0.0;
        private double dOriginZ = 0.0;
        private double dAngle1 = 1.0;
        /// <summary>
        /// Stored as given, with no range check, and not rounded like the double fields.
        /// </summary>
        private int iEulerAxisId = 0;
        private double dAngle2 = 0.0;
        private double dAngle3 = 0.0;

        public event PropertyChangedEventHandler PropertyChanged;

        public double OriginX
        {
            get { return dOriginX; }
            set
            {
                dOriginX = value;
                string sValue = dOriginX.ToString("f10");
                dOriginX = Convert.ToDouble(sValue);
                // Raised after rounding, so listeners read the rounded value; it is raised even
                // when the value did not change.
                if (null != PropertyChanged)
                    PropertyChanged(this, new PropertyChangedEventArgs("OriginX"));
            }
        }

        public double OriginY
        {
            get { return dOriginY; }
            set
            {
                dOriginY = value;
                string sValue = dOriginY.ToString("f10");
                dOriginY = Convert.ToDouble(sValue);
                if (null != PropertyChanged)
                    PropertyChanged(this, new PropertyChangedEventArgs("OriginY"));
            }
        }

        public double OriginZ
        {
            get { return dOriginZ; }
            set
            {
                dOriginZ = value;
                string sValue = dOriginZ.ToString("f10");
                dOriginZ = Convert.ToDouble(sValue);
                if (null != PropertyChanged)
                    PropertyChanged(this, new PropertyChangedEventArgs("OriginZ"));
            }
        }

        public int EulerAxisId
        {
            get { return iEulerAxisId; }
            set
            {
                iEulerAxisId = value;
                if (null != PropertyChanged)
                    PropertyChanged(this, new PropertyChangedEventArgs("EulerAxisId"));
            }
        }

        public double Angle1
        {
            get { return dAngle1; }
            set
            {
                dAngle1 = value;
                // Same ten-decimal rounding as the origin setters, so an angle of 1/3 is stored as
                // 0.3333333333.
                string sValue = dAngle1.ToString("f10");
                dAngle1 = Convert.ToDouble(sValue);
                if (null != PropertyChanged)
                    PropertyChanged(this, new PropertyChangedEventArgs("Angle1"));
            }
        }

        public double Angle2
        {
            get { return dAngle2; }
            set
            {
                dAngle2 = value;
                string sValue = dAngle2.ToString("f10");
                dAngle2 = Convert.ToDouble(sValue);
                if (null != PropertyChanged)
                    PropertyChanged(this, new PropertyChangedEventArgs("Angle2"));
            }
        }

        public double Angle3
        {
            get { return dAngle3; }
            set
            {
                dAngle3 = value;
                string sValue = dAngle3.ToString("f10");
                dAngle3 = Convert.ToDouble(sValue);
                if (null != PropertyChanged)
                    PropertyChanged(this, new PropertyChangedEventArgs("Angle3"));
            }
        }

    }
}
