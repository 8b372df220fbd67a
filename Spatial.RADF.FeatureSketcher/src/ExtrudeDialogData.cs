/*
 * Holds the extrude dialog's values as change-notifying properties, so WPF bindings keep the
 * controls and the values in step. Each setter stores its value and then raises PropertyChanged
 * with a name equal to the binding path used in ExtrudeDialog. The event is raised even when the
 * value has not changed.
 */
using System;
using System.ComponentModel;

namespace Spatial.RADF.FeatureSketcher
{
    public class ExtrudeDialogData : INotifyPropertyChanged
    {
        /// <summary>
        /// Null when nothing has subscribed, which is why each setter tests it before raising.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Height and DraftAngle are doubles here, while the dialog's LostFocus handlers parse the
        /// text as float before assigning it.
        /// </summary>
        public double Height 
        {
            get { return dHeight; }
            set { dHeight = value;
            if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("Height"));
                }
            }
        }
        public double DraftAngle
        {
            get { return dDraftAngle; }
            set
            {
                dDraftAngle = value;
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("DraftAngle"));
                }
            }
        }
        public Boolean Reverse
        {
            get { return bReverse; }
            set
            {
                bReverse = value;
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("Reverse"));
                }
            }
        }
        public Boolean UseAngle
        {
            get { return bUseAngle; }
            set
            {
                bUseAngle = value;
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("UseAngle"));
                }
            }
        }
        public Boolean Remove
        {
            get { return bRemove; }
            set
            {
                bRemove = value;
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("Remove"));
                }
            }
        }
        public Boolean BothSide
        {
            get { return bBothSide; }
            set
            {
                bBothSide = value;
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("BothSide"));
                }
            }
        }

        /// <summary>
        /// The backing fields start at 0 and false, so a new dialog shows zero height and angle and
        /// no flags until CreateDialog assigns values.
        /// </summary>
        private double dHeight;
        private double dDraftAngle;
        private Boolean bReverse;
        private Boolean bUseAngle;
        private Boolean bRemove;
        private Boolean bBothSide;
    }
}
