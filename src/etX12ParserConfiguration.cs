/*
 * Holds the settings a parser reads: stop and error flags, validation switches, the four separator
 * characters stored as short codes, a file name, and an event bit mask tested by EventIsSelected.
 * DefaultConfiguration supplies the usual values. A plain constructor leaves every bool false,
 * each separator 0, FileName null and EventMask 0, so EventIsSelected then returns false for every
 * event.
 */
using System;

namespace Lanrera
{
    public class etX12ParserConfiguration : IetX12ParserConfiguration
    {
        private bool _stop = false;
        private bool _raiseError = false;
        private bool _trimNoise = false;
        private bool _validateElems;
        private bool _validateCtrlNum;
        private bool _detectSeparators;
        private short _subElementSeparator;
        private short _segmentSeparator;
        private short _elementSeparator;
        private short _repetitionSeparator;
        private bool _validate;
        private string _fileName;
        /// <summary>
        /// Only its bits matter, and EventIsSelected is the one member of this class that reads
        /// them.
        /// </summary>
        private short _eventMask;
        private bool _allowIllegalF = false;
        private bool _allowIllegalT = false;
        private bool _allowIllegalN = false;
        private bool _allowIllegalR = false;

        /// <summary>
        /// Builds a configuration with validation and separator detection on, every AllowIllegal
        /// flag off and all event bits set.
        /// </summary>
        public static IetX12ParserConfiguration DefaultConfiguration()
        {
            etX12ParserConfiguration configuration = new etX12ParserConfiguration();

            configuration.Stop = false;
            configuration.RaiseError = false;
            configuration.TrimNoise = false;
            configuration.ValidateElems = true;
            configuration.ValidateCtrlNum = true;
            configuration.DetectSeparators = true;
            // Separators are kept as the character code, so ':' is stored as 58 and '\n' as 10.
            configuration.SubElementSeparator = (short)':';
            configuration.SegmentSeparator = (short)'\n';
            configuration.ElementSeparator = (short)'-';
            configuration.RepetitionSeparator = (short)'^';
            configuration.Validate = true;
            configuration.FileName = string.Empty;
            // As a short, -1 has all sixteen bits set, so every event whose value has any bit set
            // is selected.
            configuration.EventMask = -1;
            configuration.AllowIllegalF = false;
            configuration.AllowIllegalN = false;
            configuration.AllowIllegalR = false;
            configuration.AllowIllegalT = false;

            return configuration;
        }

        public bool EventIsSelected(etX12ParserEvents e)
        {
            // ANDs the mask with the event's value and treats any non-zero result as selected. For
            // example, mask 0x0006 with event value 4 gives 4, which is true, while event value 1
            // gives 0, which is false.
            return Convert.ToBoolean(EventMask & (short)e);
        }

        public bool AllowIllegalF
        {
            get { return _allowIllegalF;  }
            set { _allowIllegalF = value; }
        }

        public bool AllowIllegalT
        {
            get { return _allowIllegalT;  }
            set { _allowIllegalT = value; }
        }

        public bool AllowIllegalN
        {
            get { return _allowIllegalN;  }
            set { _allowIllegalN = value; }
        }

        public bool AllowIllegalR
        {
            get { return _allowIllegalR;  }
            set { _allowIllegalR = value; }
        }

        public bool Stop 
        {
            get { return _stop;  }
            set { _stop = value; }
        }

        public bool RaiseError 
        {
            get { return _raiseError;  }
            set { _raiseError = value; }
        }

        public bool TrimNoise 
        {
            get { return _trimNoise;  }
            set { _trimNoise = value; }
        }

        public bool ValidateElems 
        {
            get { return _validateElems;  }
            set { _validateElems = value; }
        }

        public bool ValidateCtrlNum 
        {
            get { return _validateCtrlNum;  }
            set { _validateCtrlNum = value; }
        }

        public bool DetectSeparators 
        {
            get { return _detectSeparators;  }
            set { _detectSeparators = value; }
        }

        public short SubElementSeparator
        {
            get { return _subElementSeparator;  }
            set { _subElementSeparator = value; }
        }

        public short SegmentSeparator 
        {
            get { return _segmentSeparator;  }
            set { _segmentSeparator = value; }
        }

        public short ElementSeparator 
        {
            get { return _elementSeparator;  }
            set { _elementSeparator = value; }
        }

        public short RepetitionSeparator 
        {
            get { return _repetitionSeparator;  }
            set { _repetitionSeparator = value; }
        }

        public bool Validate 
        {
            get { return _validate;  }
            set { _validate = value; }
        }

        public string FileName 
        {
            get { return _fileName;  }
            set { _fileName = value; }
        }

        public short EventMask 
        {
            get { return _eventMask;  }
            set { _eventMask = value; }
        }

        /// <summary>
        /// Unlike the other settings, it has no private field and no line in DefaultConfiguration,
        /// so it stays false unless a caller sets it.
        /// </summary>
        public bool StopOnIEA { get; set; }
    }
}
