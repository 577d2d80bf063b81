/*
 * Defines the payloads handed to parser event handlers. Header, tail and segment reads give an
 * element id with the element text. Raw reads give the segment and its unparsed text, errors give
 * the segment and an enX12Error code, and array reads give the segment with a list of etElement
 * objects. Each class only stores what its constructor receives and exposes it through read-write
 * properties, and none validates or copies its inputs. Because each instance is a reference type,
 * a handler that sets a property changes the object that every other holder of that reference
 * sees.
 */
using System;
using System.Collections.Generic;

namespace Lanrera
{
    /// <summary>
    /// Carries one interchange header element as a short id and its text, and a null text is stored
    /// as null, not turned into an empty string.
    /// </summary>
    public class InterchangeHeadReadEventArgs : EventArgs, IInterchangeHeadReadEventArgs
    {
        private short _elementId;
        private string _element;

        public InterchangeHeadReadEventArgs(short elementId, string element)
        {
            _elementId = elementId;
            _element = element;
        }

        public short ElementId
        {
            get { return _elementId;  }
            set { _elementId = value; }
        }

        public string Element
        {
            get { return _element;  }
            set { _element = value; }
        }
    }

    public class GroupHeadReadEventArgs : EventArgs, IGroupHeadReadEventArgs
    {
        private short _elementId;
        private string _element;

        public GroupHeadReadEventArgs(short elementId, string element)
        {
            _elementId = elementId;
            _element = element;
        }

        public short ElementId
        {
            get { return _elementId;  }
            set { _elementId = value; }
        }

        public string Element
        {
            get { return _element;  }
            set { _element = value; }
        }
    }

    public class TransactionHeadReadEventArgs : EventArgs, ITransactionHeadReadEventArgs
    {
        private short _elementId;
        private string _element;

        public TransactionHeadReadEventArgs(short elementId, string element)
        {
            _elementId = elementId;
            _element = element;
        }

        public short ElementId
        {
            get { return _elementId;  }
            set { _elementId = value; }
        }

        public string Element
        {
            get { return _element;  }
            set { _element = value; }
        }
    }

    /// <summary>
    /// Adds a Segment string next to the id and element text, which the head and tail classes lack;
    /// the constructor takes them in segment, id, element order.
    /// </summary>
    public class SegmentReadEventArgs : EventArgs, ISegmentReadEventArgs
    {
        private string _segment;
        private short _elementId;
        private string _element;

        public SegmentReadEventArgs(string segment, short elementId, string element)
        {
            _segment = segment;
            _elementId = elementId;
            _element = element;
        }

        public string Segment
        {
            get { return _segment;  }
            set { _segment = value; }
        }

        public short ElementId
        {
            get { return _elementId;  }
            set { _elementId = value; }
        }

        public string Element
        {
            get { return _element;  }
            set { _element = value; }
        }
    }

    /// <summary>
    /// The three tail classes mirror the three head classes field for field; only the class and
    /// interface names differ.
    /// </summary>
    public class InterchangeTailReadEventArgs : EventArgs, IInterchangeTailReadEventArgs
    {
        private short _elementId;
        private string _element;

        public InterchangeTailReadEventArgs(short elementId, string element)
        {
            _elementId = elementId;
            _element = element;
        }

        public short ElementId
        {
            get { return _elementId;  }
            set { _elementId = value; }
        }

        public string Element
        {
            get { return _element;  }
            set { _element = value; }
        }
    }

    public class GroupTailReadEventArgs : EventArgs, IGroupTailReadEventArgs
    {
        private short _elementId;
        private string _element;

        public GroupTailReadEventArgs(short elementId, string element)
        {
            _elementId = elementId;
            _element = element;
        }

        public short ElementId
        {
            get { return _elementId;  }
            set { _elementId = value; }
        }

        public string Element
        {
            get { return _element;  }
            set { _element = value; }
        }
    }

    public class TransactionTailReadEventArgs : EventArgs, ITransactionTailReadEventArgs
    {
        private short _elementId;
        private string _element;

        public TransactionTailReadEventArgs(short elementId, string element)
        {
            _elementId = elementId;
            _element = element;
        }

        public short ElementId
        {
            get { return _elementId;  }
            set { _elementId = value; }
        }

        public string Element
        {
            get { return _element;  }
            set { _element = value; }
        }
    }

    /// <summary>
    /// Holds the segment and its raw data as two strings and, unlike the other read arguments,
    /// carries no element id.
    /// </summary>
    public class RawDataReadEventArgs : EventArgs, IRawDataReadEventArgs
    {
        private string _segment;
        private string _rawData;

        public RawDataReadEventArgs(string segment, string rawData)
        {
            _segment = segment;
            _rawData = rawData;
        }

        public string Segment
        {
            get { return _segment;  }
            set { _segment = value; }
        }

        public string RawData
        {
            get { return _rawData;  }
            set { _rawData = value; }
        }
    }

    /// <summary>
    /// Pairs the segment text with an enX12Error value, and the constructor does not check that the
    /// code is a defined member of the enum.
    /// </summary>
    public class X12ErrorEventArgs : EventArgs, IX12ErrorEventArgs
    {
        private string _segment;
        private enX12Error _errorCode;

        public X12ErrorEventArgs(string segment, enX12Error errorCode)
        {
            _segment = segment;
            _errorCode = errorCode;
        }

        public string Segment
        {
            get { return _segment;  }
            set { _segment = value; }
        }

        public enX12Error ErrorCode
        {
            get { return _errorCode;  }
            set { _errorCode = value; }
        }
    }

    public class SegmentReadArrayEventArgs : EventArgs, ISegmentReadArrayEventArgs
    {
        private string _segment;
        /// <summary>
        /// Holds the caller's list itself, not a copy, so adding or removing etElement items
        /// through either reference changes both views.
        /// </summary>
        List<ParserBase.etElement> _elements;

        public SegmentReadArrayEventArgs(string segment, List<ParserBase.etElement> elements)
        {
            _segment = segment;
            // etElement.Dispose sets an element's Data to null and its Size to 0, so an element
            // disposed by anyone holding this list reads as empty here too.
            _elements = elements;
        }

        public string Segment
        {
            get { return _segment;  }
            set { _segment = value; }
        }

        public List<ParserBase.etElement> Elements
        {
            get {return _elements;  }
            set {_elements = value; }
        }
    }
}
