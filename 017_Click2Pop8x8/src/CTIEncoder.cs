/*
 * Builds the plain-text command messages that this client sends over the CTI link, and one reply
 * message. Callers set the public properties, and each Get*Cmd method then reads the current field
 * values and returns one message. Each message starts with a first line such as "<VERB> <Rseq>
 * CTI/1.0 <Type>", followed by "Key: value" header lines, and ends with a blank line. Every method
 * reads the same shared fields, so any property a command uses must be set before that method is
 * called.
 */
using System;
using System.Linq;
using System.Text;

namespace Click2Pop8x8
{
    class CTIEncoder
    {
        public String Type
        {
            get { return sType; }
            set { this.sType = value; }
        }

        public String Rseq
        {
            get { return sRseq; }
            set { this.sRseq = value; }
        }

        public String IpbxId
        {
            get { return sIpbxId; }
            set { this.sIpbxId = value; }
        }

        public String Extension
        {
            get { return sExtension; }
            set { this.sExtension = value; }
        }

        public String CtiAgentId
        {
            get { return sCtiAgentId; }
            set { this.sCtiAgentId = value; }
        }

        public String Nonce
        {
            get { return sNonce; }
            set { this.sNonce = value; }
        }

        public String Digest
        {
            get { return sDigest; }
            set { this.sDigest = value; }
        }

        public String CallId
        {
            get { return sCallId; }
            set { this.sCallId = value; }
        }

        /// <summary>
        /// Lines are split by a single newline character, not by a carriage return plus newline.
        /// Each message ends with two separators, which leaves the blank line that closes it.
        /// </summary>
        private const String sCRLN = "\n";
        /// <summary>
        /// Type is written after the protocol version on the first line of every message. It stays
        /// "TCP" unless a caller sets another value.
        /// </summary>
        private String sType = "TCP";
        private String sRseq;
        private String sIpbxId;
        private String sExtension;
        /// <summary>
        /// Every message ends with the header line "AT: " plus this value, which joins a fixed
        /// prefix with Program.Version.
        /// </summary>
        private String sCtiAgentId = "cti@click2pop/" + Click2Pop8x8.Program.Version;
        private String sNonce;
        private String sDigest;
        private String sCallId;

        /// <summary>
        /// The result has four lines: the first line, then X, O and AT. For example, Rseq "1",
        /// IpbxId "p" and Extension "100" give "CTILOGIN 1 CTI/1.0 TCP\nX: p\nO: 100\nAT:
        /// cti@click2pop/&lt;version&gt;\n\n". A field that is still null adds nothing after its
        /// key, because StringBuilder.Append ignores a null string.
        /// </summary>
        public String GetAllocateLoginCmd()
        {
            StringBuilder encoded = new StringBuilder("CTILOGIN ");
            encoded.Append(this.sRseq);
            encoded.Append(" CTI/1.0 ");
            encoded.Append(this.sType);

            encoded.Append(sCRLN);
            encoded.Append("X: ");
            encoded.Append(this.sIpbxId);

            encoded.Append(sCRLN);
            encoded.Append("O: ");
            encoded.Append(this.sExtension);

            encoded.Append(sCRLN);
            encoded.Append("AT: ");
            encoded.Append(this.sCtiAgentId);

            encoded.Append(sCRLN);
            encoded.Append(sCRLN);
            return encoded.ToString();

        }
        /// <summary>
        /// The result is the same as GetAllocateLoginCmd, with one extra A line placed between O
        /// and AT.
        /// </summary>
        public String GetLoginCmd()
        {
            StringBuilder encoded = new StringBuilder("CTILOGIN ");
            encoded.Append(this.sRseq);
            encoded.Append(" CTI/1.0 ");
            encoded.Append(this.sType);

            encoded.Append(sCRLN);
            encoded.Append("X: ");
            encoded.Append(this.sIpbxId);

            encoded.Append(sCRLN);
            encoded.Append("O: ");
            encoded.Append(this.sExtension);

            encoded.Append(sCRLN);
            // Digest and Nonce go on one line, separated by a comma with no space, as "A:
            // digest=<Digest>,nonce=<Nonce>".
            encoded.Append("A: digest=");
            encoded.Append(this.sDigest);
            encoded.Append(",nonce=");
            encoded.Append(this.sNonce);

            encoded.Append(sCRLN);
            encoded.Append("AT: ");
            encoded.Append(this.sCtiAgentId);

            encoded.Append(sCRLN);
            encoded.Append(sCRLN);
            return encoded.ToString();

        }

        /// <summary>
        /// The result has only the first line and the AT line, so it uses Rseq, Type and the agent
        /// id and nothing else.
        /// </summary>
        public String GetPingCmd()
        {
            StringBuilder encoded = new StringBuilder("PING ");
            encoded.Append(this.sRseq);
            encoded.Append(" CTI/1.0 ");
            encoded.Append(this.sType);

            encoded.Append(sCRLN);
            encoded.Append("AT: ");
            encoded.Append(this.sCtiAgentId);

            encoded.Append(sCRLN);
            encoded.Append(sCRLN);
            return encoded.ToString();

        }

        /// <summary>
        /// The message carries the standard first line and the X and O lines, then the call details
        /// and four fixed flag lines, then AT.
        /// </summary>
        public String GetClick2DialCmd(String numberToCall)
        {
            StringBuilder encoded = new StringBuilder("CLICK2CALL ");
            encoded.Append(this.sRseq);
            encoded.Append(" CTI/1.0 ");
            encoded.Append(this.sType);

            encoded.Append(sCRLN);
            encoded.Append("X: ");
            encoded.Append(this.sIpbxId);

            encoded.Append(sCRLN);
            encoded.Append("O: ");
            encoded.Append(this.sExtension);

            encoded.Append(sCRLN);
            // FP repeats Extension, so the O and FP lines always carry the same value.
            encoded.Append("FP: ");
            encoded.Append(this.sExtension);

            encoded.Append(sCRLN);
            encoded.Append("SP: ");
            // numberToCall is written exactly as given. It must not contain a newline, or the SP
            // line would end early and the rest would be read as another header.
            encoded.Append(numberToCall);

            encoded.Append(sCRLN);
            // These four lines are constant text. APP holds the literal word "null", not an empty
            // value.
            encoded.Append("SR: false");

            encoded.Append(sCRLN);
            encoded.Append("W: true");

            encoded.Append(sCRLN);
            encoded.Append("APP: null");

            encoded.Append(sCRLN);
            encoded.Append("RSL: true");

            encoded.Append(sCRLN);
            encoded.Append("AT: ");
            encoded.Append(this.sCtiAgentId);

            encoded.Append(sCRLN);
            encoded.Append(sCRLN);
            return encoded.ToString();
        }

        public String GetNotifyResponseCmd()
        {
            // This is a status reply, not a request: its first line is "CTI/1.0 200 <Type>", and
            // Rseq moves into the R line.
            StringBuilder encoded = new StringBuilder("CTI/1.0 200 ");
            encoded.Append(this.sType);

            encoded.Append(sCRLN);
            encoded.Append("R: ");
            encoded.Append(this.sRseq);
            // The R line ends with " NOTIFY " and keeps its trailing space, so that space comes
            // right before the newline.
            encoded.Append(" NOTIFY ");

            encoded.Append(sCRLN);
            encoded.Append("C: Normal");

            encoded.Append(sCRLN);
            encoded.Append("AT: ");
            encoded.Append(this.sCtiAgentId);

            encoded.Append(sCRLN);
            encoded.Append(sCRLN);
            return encoded.ToString();

        }

        /// <summary>
        /// Like GetPingCmd, only the verb differs: the result has just the first line and the AT
        /// line.
        /// </summary>
        public String GetLogoutCmd()
        {
            StringBuilder encoded = new StringBuilder("CTILOGOUT ");
            encoded.Append(this.sRseq);
            encoded.Append(" CTI/1.0 ");
            encoded.Append(this.sType);

            encoded.Append(sCRLN);
            encoded.Append("AT: ");
            encoded.Append(this.sCtiAgentId);

            encoded.Append(sCRLN);
            encoded.Append(sCRLN);
            return encoded.ToString();

        }

        public String GetDropCallCmd()
        {
            StringBuilder encoded = new StringBuilder("DROPCALL ");
            encoded.Append(this.sRseq);
            encoded.Append(" CTI/1.0 ");
            encoded.Append(this.sType);

            encoded.Append(sCRLN);
            encoded.Append("X: ");
            encoded.Append(this.sIpbxId);

            encoded.Append(sCRLN);
            encoded.Append("O: ");
            encoded.Append(this.sExtension);

            encoded.Append(sCRLN);
            // CallId must be set before this call. If it is null, the message goes out with an
            // empty "I: " line.
            encoded.Append("I: ");
            encoded.Append(this.sCallId);

            encoded.Append(sCRLN);
            encoded.Append("AT: ");
            encoded.Append(this.sCtiAgentId);

            encoded.Append(sCRLN);
            encoded.Append(sCRLN);
            return encoded.ToString();

        }

    }
}
