/*
 * Holds nine string values as a plain settable record, with no validation, conversion or behavior
 * beyond storing and returning them.
 */
namespace OTSIncAReportGraph.Class
{
    public class Periodic
    {
        private string _xh;
        private string _yzzl;
        private string _fh;
        private string _zwysm;
        private string _ywm;
        private string _sx1;
        private string _sx2;
        private string _sx3;
        private string _fl;

        /// <summary>
        /// Each property reads and writes its own backing field directly, so a value that is set
        /// comes back unchanged, including null.
        /// </summary>
        public string XH { get => _xh;
            set { _xh = value; }
        }
        public string YZZL { get => _yzzl;
            set { _yzzl = value; }
        }
        public string FH { get => _fh;
            set { _fh = value; }
        }
        public string ZWYSM { get => _zwysm;
            set { _zwysm = value; }
        }
        public string YWM { get => _ywm;
            set { _ywm = value; }
        }
        public string SX1 { get => _sx1;
            set { _sx1 = value; }
        }
        public string SX2 { get => _sx2;
            set { _sx2 = value; }
        }
        public string SX3 { get => _sx3;
            set { _sx3 = value; }
        }
        public string FL { get => _fl;
            set { _fl = value; }
        }

        /// <summary>
        /// A new instance leaves every field null until its property is assigned.
        /// </summary>
        public Periodic()
        {
        }
    }
}
