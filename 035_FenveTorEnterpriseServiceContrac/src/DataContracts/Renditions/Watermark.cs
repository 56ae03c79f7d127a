/*
 * Holds settings for a watermark with text and image options, font, layout and opacity.
 * Construction and deserialization share OnDeserializing, which fills in the defaults: black
 * Times-Roman 20 text reading "Signature", centered position, full opacity and Mode Watermark.
 * Several setters keep values consistent: an empty ApplyPropertyName clears ApplyPropertyValue, a
 * non-Exact Position clears PositionXY, and a non-empty PositionXY forces Exact. Opacity,
 * ImageOpacity and Rotate throw outside their ranges.
 */
using System;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions
{
    [Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public class Watermark : PostRenderingModuleSettings
    {

        public Watermark()
        {
            OnDeserializing();
        }



        #region Properties: Field

        private string _applyPropertyName;

        [DataMember]
        public string ApplyPropertyName
        {
            get
            {
                return _applyPropertyName;
            }
            set
            {
                _applyPropertyName = value;

                // Data contract order reads ApplyPropertyName before ApplyPropertyValue, so a
                // transmitted value is not wiped by this check. Setting the name to null or empty
                // in code afterwards discards the value.
                if (String.IsNullOrEmpty(_applyPropertyName))
                {
                    _applyPropertyValue = null;
                }
            }
        }



        private string _applyPropertyValue;

        [DataMember]
        public string ApplyPropertyValue
        {
            get
            {
                return _applyPropertyValue;
            }
            set
            {
                _applyPropertyValue = value;
            }
        }

        #endregion

        #region Properties: Content

        [DataMember]
        public string SignatureContent
        {
            get;
            set;
        }



        [DataMember]
        public WatermarkContentKind SignatureContentKind
        {
            get;
            set;
        }



        [DataMember]
        public string FontName
        {
            get;
            set;
        }



        [DataMember]
        public string FontSize
        {
            get;
            set;
        }



        /// <summary>
        /// Stored as a 32-bit ARGB integer, with the default taken from Color.Black.ToArgb().
        /// </summary>
        [DataMember]
        public int FontColor
        {
            get;
            set;
        }



        [DataMember]
        public WatermarkFontStyle FontStyle
        {
            get;
            set;
        }  
        
        
        
        
        /// <summary>
        /// The defaults for this and ImageSizeXY are written as two numbers separated by a space
        /// ("1 1" and "0 0"), and the format is not checked here.
        /// </summary>
        [DataMember]
        public string ImagePositionXY
        {
            get;
            set;
        }
        
        
        
        [DataMember]
        public string ImageSizeXY
        {
            get;
            set;
        }
 

        private int _imageOpacity;

        [DataMember]
        public int ImageOpacity
        {
            get
            {
                return _imageOpacity;
            }
            set
            {
                // Accepts 0 through 100 inclusive, and 101 or -1 throws
                // ArgumentOutOfRangeException. An out-of-range value in a payload makes
                // deserialization fail.
                if (value > 100 || value < 0)
                {
                    throw new ArgumentOutOfRangeException("ImageOpacity");
                }

                _imageOpacity = value;
            }
        }



        [DataMember]
        public bool ImageInBackground
        {
            get;
            set;
        }
        
        
        
        #endregion

        #region Properties: Layout

        private WatermarkPosition _position;

        [DataMember]
        public WatermarkPosition Position
        {
            get
            {
                return _position;
            }
            set
            {
                _position = value;

                // Only Exact keeps coordinates. Setting PositionXY and then setting Position to
                // Center leaves PositionXY null.
                if (_position != WatermarkPosition.Exact)
                {
                    _positionXY = null;
                }
            }
        }



        private string _positionXY;

        [DataMember]
        public string PositionXY
        {
            get
            {
                return _positionXY;
            }
            set
            {
                _positionXY = value;

                // Writes _position directly, so the Position setter and its clearing step do not
                // run, and an empty or null string leaves Position unchanged. Deserialization
                // reads Position before PositionXY, so a payload with Center and "10 10" ends as
                // Exact with those coordinates.
                if (!String.IsNullOrEmpty(_positionXY))
                {
                    _position = WatermarkPosition.Exact;
                }
            }
        }



        private int _rotate;

        [DataMember]
        public int Rotate
        {
            get
            {
                return _rotate;
            }
            set
            {
                // Accepts 0 through 360 inclusive, and 361 or -90 throws. It is not set in
                // OnDeserializing, so it starts at 0.
                if (value > 360 || value < 0)
                {
                    throw new ArgumentOutOfRangeException("Rotate");
                }

                _rotate = value;
            }
        }



        [DataMember]
        public WatermarkAlignment Alignment
        {
            get;
            set;
        }



        [DataMember]
        public bool FirstPageOnly
        {
            get;
            set;
        }

        #endregion

        #region Properties: Behavior

        private int _opacity;

        [DataMember]
        public int Opacity
        {
            get
            {
                return _opacity;
            }
            set
            {
                // Same 0 to 100 range as ImageOpacity, with a default of 100 set in
                // OnDeserializing.
                if (value > 100 || value < 0)
                {
                    throw new ArgumentOutOfRangeException("Opacity");
                }

                _opacity = value;
            }
        }



        [DataMember]
        public WatermarkRenderingMode RenderingMode
        {
            get;
            set;
        }

       

        [DataMember]
        public bool EnableNonAnsiSignature
        {
            get;
            set;
        }

        #endregion
        #region
        [OnDeserializing]
        private void OnDeserializing(StreamingContext context)
        {
            OnDeserializing();
        }

        private void OnDeserializing()
        {
            SignatureContent        = "Signature";
            SignatureContentKind    = WatermarkContentKind.Text;

            FontName    = "Times-Roman";
            FontStyle   = WatermarkFontStyle.Normal;
            FontSize    = "20";
            FontColor   = System.Drawing.Color.Black.ToArgb();

            // Goes through the setter, which clears PositionXY because Center is not Exact.
            Position    = WatermarkPosition.Center;
            Alignment   = WatermarkAlignment.Left;

            Opacity         = 100;
            RenderingMode   = WatermarkRenderingMode.Normal;
            Mode            = PostRenderKind.Watermark;

            ImagePositionXY = "1 1";
            ImageSizeXY = "0 0";
            ImageOpacity = 100;
        }


        #endregion

        #region Output

        /// <summary>
        /// Displays the signature content and its kind for this instance.
        /// </summary>
        /// <returns>A System.String containing the signature content and its kind, marked when non-ANSI signatures are enabled.</returns>
        public override string ToString()
        {
            // With the defaults this returns "Signature (Text)", and with EnableNonAnsiSignature
            // set it returns "Signature (Non-ANSI Text)".
            return String.Format(!EnableNonAnsiSignature ? "{0} ({1})" : "{0} (Non-ANSI {1})", SignatureContent, SignatureContentKind);
        }

        #endregion

    }

}
