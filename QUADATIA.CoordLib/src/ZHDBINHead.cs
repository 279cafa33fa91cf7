/*
 * Describes the header of a binary grid file and reads 4-byte float cells from its data block.
 * ReadHGridFileHead and ReadXYGridFileHead open the file and pick a byte layout by a numeric type
 * code. They fill an existing head with bounds, steps, counts, flags, a name and HeadOffset, the
 * byte where cells begin. ReadHGridFileHead sets HeadOffset for every layout, but
 * ReadXYGridFileHead sets it only for type 4. GetValueAt then uses NLA, NLO, HeadOffset, Move and
 * Name to seek within a reader the caller keeps open and decode one float.
 */
using System;
using System.Text;
using System.IO;

namespace QUADATIA.CoordLib
{
    public class ZHDBINHead
    {
        /// <summary>
        /// Neither reader fills this. Clone copies it into a new array, and the operators compare
        /// it by reference.
        /// </summary>
        public byte[] buffer;
        double m_dGLAMN;
        double m_dGLOMN;
        double m_dDLA;
        double m_dDLO;
        int m_NLA;
        int m_NLO;
        int m_Kind;
        double m_dGLOMX;
        double m_dGLAMX;
        int m_Model;
        /// <summary>
        /// When Move is 1, GetValueAt counts rows from the other end. Only type 1 headers read Move
        /// from the file, and every other layout sets it to 0.
        /// </summary>
        int m_Move;
        /// <summary>
        /// Name is null until a reader runs, so GetValueAt throws at Name.Substring before then, or
        /// when the name is shorter than three characters. Any padding characters read from the
        /// file stay in the string.
        /// </summary>
        string m_Name;

        public double GLAMN { get { return m_dGLAMN; } }
        /// <summary>
        /// F10 formatting uses the current culture, so the decimal separator can be a comma.
        /// </summary>
        public string szGLAMN
        {
            get
            {
                return string.Format("{0:F10}", m_dGLAMN);
            }
        }
        public double GLOMN { get { return m_dGLOMN; } }
        public string szGLOMN
        {
            get
            {
                return string.Format("{0:F10}", m_dGLOMN);
            }
        }
        public double DLA { get { return m_dDLA; } }
        /// <summary>
        /// Formats the step multiplied by 60, so a DLA of 0.025 gives 1.5000000000.
        /// </summary>
        public string szDLA { get { return string.Format("{0:F10}", m_dDLA * 60); } }
        public double DLO { get { return m_dDLO; } }
        public string szDLO { get { return string.Format("{0:F10}", m_dDLO * 60); } }
        public int NLA { get { return m_NLA; } }
        public int NLO { get { return m_NLO; } }
        public int Kind { get { return m_Kind; } }
        public double GLOMX { get { return m_dGLOMX; } }
        public string szGLOMX
        {
            get
            {
                return string.Format("{0:F10}", m_dGLOMX);
            }
        }
        public double GLAMX { get { return m_dGLAMX; } }
        public string szGLAMX
        {
            get
            {
                return string.Format("{0:F10}", m_dGLAMX);
            }
        }
        /// <summary>
        /// Model is the only settable property, and the other values change only through the
        /// readers.
        /// </summary>
        public int Model { get { return m_Model; } set { m_Model = value; } }
        public int Move { get { return m_Move; } }

        public string Name { get { return m_Name; } }


        /// <summary>
        /// Byte offset of the first cell. GetValueAt adds the cell index times 4 or 8 to it.
        /// </summary>
        public int HeadOffset;
        public string FilePath;

        /// <summary>
        /// Hi and Wi are zero-based row and column. dimention 1 means one float per cell, and 2
        /// means two interleaved floats, where col 1 picks the first. For any other dimention no
        /// seek happens, so the float is read from the current position. Example with NLA 5, NLO 4,
        /// Hi 0, Wi 2: flipped order gives pos (5 - 0 - 1) * 4 + 2 = 18, which reads at HeadOffset
        /// + 72 in a one-float grid, while normal order gives pos 2.
        /// </summary>
        public float GetValueAt(BinaryReader bReader, int Hi, int Wi, int dimention, int col)
        {
            int pos = 0;
            byte[] bytes;
            // With Move 1, rows use the flipped order. Names starting with SLT are refused with a
            // message box and a 0 result.
            if (Move == 1)
            {
                if (Name.Substring(0, 3) == "SLT")
                {
                    System.Windows.Forms.MessageBox.Show("BSpline does not support Grid10 or Grid15.");
                }
                else
                {
                    pos = (NLA - Hi - 1) * NLO + Wi;
                    if (dimention == 1)
                        bReader.BaseStream.Seek(HeadOffset + pos * 4, SeekOrigin.Begin);
                    else if (dimention == 2)
                    {
                        if (col == 1)
                            bReader.BaseStream.Seek(HeadOffset + pos * 8, SeekOrigin.Begin);
                        else
                            bReader.BaseStream.Seek(HeadOffset + pos * 8 + 4, SeekOrigin.Begin);
                    }
                    // BitConverter uses the machine's byte order. If fewer than four bytes remain,
                    // ToSingle throws.
                    bytes = bReader.ReadBytes(4);
                    return BitConverter.ToSingle(bytes, 0);
                }
            }
            else
            {
                // With Move not equal to 1, SLT names still use the flipped row order, while every
                // other name uses Hi * NLO + Wi.
                if (Name.Substring(0, 3) == "SLT")
                {
                    pos = (NLA - Hi - 1) * NLO + Wi;
                    if (dimention == 1)
                        bReader.BaseStream.Seek(HeadOffset + pos * 4, SeekOrigin.Begin);
                    else if (dimention == 2)
                    {
                        if (col == 1)
                            bReader.BaseStream.Seek(HeadOffset + pos * 8, SeekOrigin.Begin);
                        else
                            bReader.BaseStream.Seek(HeadOffset + pos * 8 + 4, SeekOrigin.Begin);
                    }
                    bytes = bReader.ReadBytes(4);
                    return BitConverter.ToSingle(bytes, 0);
                }

                pos = Hi * NLO + Wi;
                if (dimention == 1)
                    bReader.BaseStream.Seek(HeadOffset + pos * 4, SeekOrigin.Begin);
                else if (dimention == 2)
                {
                    if (col == 1)
                        bReader.BaseStream.Seek(HeadOffset + pos * 8, SeekOrigin.Begin);
                    else
                        bReader.BaseStream.Seek(HeadOffset + pos * 8 + 4, SeekOrigin.Begin);
                }
                bytes = bReader.ReadBytes(4);
                return BitConverter.ToSingle(bytes, 0);
            }
            // This is reached only after the SLT message box in the Move == 1 branch.
            return 0.0f;
        }

        /// <summary>
        /// Fills the existing head object from the layout chosen by nFileType. Any exception, such
        /// as a missing file or a header shorter than the reads, returns false and may leave head
        /// partly filled. An nFileType outside 1 to 4 matches no case, sets only FilePath and still
        /// returns true.
        /// </summary>
        public static bool ReadHGridFileHead(string szGridFile, int nFileType, ref ZHDBINHead head)
        {
            try
            {
                using (FileStream gInputStream = new FileStream(szGridFile, FileMode.Open, FileAccess.Read))
                {
                    char[] iBytes = new char[32];
                    // The using block still disposes the stream if a read throws before the
                    // explicit Close calls.
                    BinaryReader dis = new BinaryReader(gInputStream, System.Text.Encoding.ASCII);
                    switch (nFileType)
                    {
                        case 1://GSGF
                            // Type 1 holds six doubles from byte 8, then five 32-bit values ending
                            // at byte 76, then a 10-character name at 86. Cells start right after
                            // the name, at 96.
                            dis.BaseStream.Seek(8, SeekOrigin.Begin);
                            head.m_dGLAMN = dis.ReadDouble();
                            head.m_dGLAMX = dis.ReadDouble();
                            head.m_dGLOMN = dis.ReadDouble();
                            head.m_dGLOMX = dis.ReadDouble();
                            head.m_dDLA = dis.ReadDouble();
                            head.m_dDLO = dis.ReadDouble();
                            head.m_NLA = (int)dis.ReadUInt32();
                            head.m_NLO = (int)dis.ReadUInt32();
                            head.m_Kind = (int)dis.ReadUInt32();
                            head.m_Model = (int)dis.ReadUInt32();
                            head.m_Move = (int)dis.ReadUInt32();
                             dis.BaseStream.Seek(86, SeekOrigin.Begin);
                            iBytes = dis.ReadChars(10);
                             StringBuilder sb = new StringBuilder();
                             sb.Append(iBytes);
                            head.m_Name = "GSGF:" + sb.ToString();
                            head.HeadOffset = 96;
                            break;
                        case 2://ZHGF
                            // Type 2 holds a 32-character name at 16, six doubles ending at 96,
                            // two counts ending at 104 and a 16-bit model index at 136. Cells
                            // start at 146.
                            dis.BaseStream.Seek(16, SeekOrigin.Begin);
                            iBytes = dis.ReadChars(32);
                            StringBuilder name = new StringBuilder();
                            name.Append(iBytes);
                            head.m_Name = "ZHGF:" + name.ToString();
                            head.m_dGLAMN = dis.ReadDouble();
                            head.m_dGLAMX = dis.ReadDouble();
                            head.m_dGLOMN = dis.ReadDouble();
                            head.m_dGLOMX = dis.ReadDouble();
                            head.m_dDLA = dis.ReadDouble();
                            head.m_dDLO = dis.ReadDouble();
                            head.m_NLA = (int)dis.ReadUInt32();
                            head.m_NLO = (int)dis.ReadUInt32();
                            dis.BaseStream.Seek(136, SeekOrigin.Begin);
                            // The index is unsigned, so a stored 0 gives Model -1.
                            UInt16 index = dis.ReadUInt16();
                            head.m_Model = (int)index - 1;
                            head.m_Move = 0;
                            head.m_Kind = 1;
                            dis.BaseStream.Seek(146, SeekOrigin.Begin);
                            head.HeadOffset = 146;
                            break;
                        case 3://ZHGR
                           
                            // Type 3 starts at byte 0 with four doubles, then three 32-bit values
                            // ending at 44, where cells begin. The Kind read here is replaced by 1
                            // below.
                            head.m_dGLAMN = dis.ReadDouble();
                            head.m_dGLOMN = dis.ReadDouble();
                            head.m_dDLA = dis.ReadDouble();
                            head.m_dDLO = dis.ReadDouble();
                            head.m_NLA = (int)dis.ReadUInt32();
                            head.m_NLO = (int)dis.ReadUInt32();
                            head.m_Kind = (int)dis.ReadUInt32();
                            // The upper bounds come from the counts. For example, GLAMN 30, NLA 11
                            // and DLA 0.5 give GLAMX 30 + 10 * 0.5 = 35.
                            head.m_dGLAMX = head.m_dGLAMN + (head.m_NLA - 1) * head.m_dDLA;
                            head.m_dGLOMX = head.m_dGLOMN + (head.m_NLO - 1) * head.m_dDLO;
                            head.m_Model = 2;
                            head.m_Move = 0;
                            head.m_Kind = 1;
                            head.m_Name = "ZHGR";
                            head.HeadOffset = 44;
                            break;
                        case 4://GRD15
                            // Type 4 holds only six doubles, 48 bytes in all, in the order the
                            // comment below lists, so the counts must be derived.
                            dis.BaseStream.Seek(0, SeekOrigin.Begin);
                            //GLOMN GLOMX GLAMN GLAMX DLO DLA
                            head.m_dGLOMN = dis.ReadDouble();
                            head.m_dGLOMX = dis.ReadDouble();
                            head.m_dGLAMN = dis.ReadDouble();
                            head.m_dGLAMX = dis.ReadDouble();
                            head.m_dDLO = dis.ReadDouble();
                            head.m_dDLA = dis.ReadDouble();
                            // Each count is span over step plus one, and the extra 0.05 stops a
                            // quotient such as 7.9999999 from truncating one short. For example,
                            // GLOMN 100, GLOMX 102 and DLO 0.25 give 8 + 1 + 0.05 = 9.05, so NLO
                            // is 9.
                            head.m_NLO = (int)((head.m_dGLOMX - head.m_dGLOMN) / head.m_dDLO + 1 + 0.05);
                            head.m_NLA = (int)((head.m_dGLAMX - head.m_dGLAMN) / head.m_dDLA + 1 + 0.05);
                            head.m_Model = 4;
                            head.m_Move = 0;
                            head.m_Kind = 0;
                            head.m_Name = "GRD15:" + szGridFile;
                            head.HeadOffset = 48;
                            break;
                    }
                    // FilePath is set even when nFileType matched no case.
                    head.FilePath = szGridFile;
                    dis.Close();
                    gInputStream.Close();
                }
                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Reads the same four layouts as ReadHGridFileHead, with these differences. Names get no
        /// format prefix, type 2 takes Model 2 instead of reading it, and types 2 and 3 get Kind 2.
        /// Type 4 leaves NLA and NLO at 0. Only type 4 sets HeadOffset, so types 1 to 3 keep
        /// whatever HeadOffset the head already had. Exceptions and unknown type codes behave as in
        /// ReadHGridFileHead.
        /// </summary>
        public static bool ReadXYGridFileHead(string szGridFile, int nFileType, ref ZHDBINHead head)
        {
            try
            {
                using (FileStream gInputStream = new FileStream(szGridFile, FileMode.Open, FileAccess.Read))
                {
                    char[] iBytes;
                    // ASCII decoding makes each character read by ReadChars one byte, so the
                    // 32-character ZHGF name always spans 32 bytes.
                    BinaryReader dis = new BinaryReader(gInputStream, System.Text.Encoding.ASCII);
                    switch (nFileType)
                    {
                        case 1://GSGF
                            dis.BaseStream.Seek(8, SeekOrigin.Begin);
                            head.m_dGLAMN = dis.ReadDouble();
                            head.m_dGLAMX = dis.ReadDouble();
                            head.m_dGLOMN = dis.ReadDouble();
                            head.m_dGLOMX = dis.ReadDouble();
                            head.m_dDLA = dis.ReadDouble();
                            head.m_dDLO = dis.ReadDouble();
                            head.m_NLA = (int)dis.ReadUInt32();
                            head.m_NLO = (int)dis.ReadUInt32();
                            head.m_Kind = (int)dis.ReadUInt32();
                            head.m_Model = (int)dis.ReadUInt32();
                            head.m_Move = (int)dis.ReadUInt32();
                            dis.BaseStream.Seek(86, SeekOrigin.Begin);
                            iBytes = dis.ReadChars(10);
                            StringBuilder sb = new StringBuilder();
                            sb.Append(iBytes);
                            head.m_Name = sb.ToString();
                            break;
                        case 2://ZHGF
                            dis.BaseStream.Seek(16, SeekOrigin.Begin);
                            iBytes = dis.ReadChars(32);
                            StringBuilder name = new StringBuilder();
                            name.Append(iBytes);
                            head.m_Name = name.ToString();
                            head.m_dGLAMN = dis.ReadDouble();
                            head.m_dGLAMX = dis.ReadDouble();
                            head.m_dGLOMN = dis.ReadDouble();
                            head.m_dGLOMX = dis.ReadDouble();
                            head.m_dDLA = dis.ReadDouble();
                            head.m_dDLO = dis.ReadDouble();
                            head.m_NLA = (int)dis.ReadUInt32();
                            head.m_NLO = (int)dis.ReadUInt32();
                            head.m_Model = 2;
                            head.m_Move = 0;
                            head.m_Kind = 2;
                            break;
                        case 3://ZHGR

                            head.m_dGLAMN = dis.ReadDouble();
                            head.m_dGLOMN = dis.ReadDouble();
                            head.m_dDLA = dis.ReadDouble();
                            head.m_dDLO = dis.ReadDouble();
                            head.m_NLA = (int)dis.ReadUInt32();
                            head.m_NLO = (int)dis.ReadUInt32();
                            head.m_dGLAMX = head.m_dGLAMN + (head.m_NLA - 1) * head.m_dDLA;
                            head.m_dGLOMX = head.m_dGLOMN + (head.m_NLO - 1) * head.m_dDLO;
                            head.m_Model = 2;
                            head.m_Move = 0;
                            head.m_Name = "ZHGR";
                            head.m_Kind = 2;
                            break;
                        case 4://GRD15
                            dis.BaseStream.Seek(0, SeekOrigin.Begin);
                            //GLOMN GLOMX GLAMN GLAMX DLO DLA
                            head.m_dGLOMN = dis.ReadDouble();
                            head.m_dGLOMX = dis.ReadDouble();
                            head.m_dGLAMN = dis.ReadDouble();
                            head.m_dGLAMX = dis.ReadDouble();
                            head.m_dDLO = dis.ReadDouble();
                            head.m_dDLA = dis.ReadDouble();
                            head.m_NLO = 0;
                            head.m_NLA = 0;
                            head.m_Model = 4;
                            head.m_Move = 0;
                            head.m_Kind = 0;
                            head.m_Name = "GRD15:" + szGridFile;
                            head.HeadOffset = 48;
                            break;
                    }
                    dis.Close();
                    gInputStream.Close();
                }
                head.FilePath = szGridFile;
                return true;
            }
            catch (System.Exception)
            {
                return false;
            }

        }

        /// <summary>
        /// buffer gets its own array when present, while strings are shared because they are
        /// immutable.
        /// </summary>
        public ZHDBINHead Clone()
        {
            ZHDBINHead dest = new ZHDBINHead();
            dest.HeadOffset = this.HeadOffset;
            dest.FilePath = this.FilePath;
            dest.m_dDLA = this.m_dDLA;
            dest.m_dDLO = this.m_dDLO;
            dest.m_dGLAMN = this.m_dGLAMN;
            dest.m_dGLAMX = this.m_dGLAMX;
            dest.m_dGLOMN = this.m_dGLOMN;
            dest.m_dGLOMX = this.m_dGLOMX;
            dest.m_Kind = this.m_Kind;
            dest.m_Model = this.m_Model;
            dest.m_Move = this.m_Move;
            dest.m_Name = this.m_Name;
            dest.m_NLA = this.m_NLA;
            dest.m_NLO = this.m_NLO;
            if (this.buffer != null)
            {
                dest.buffer = new byte[this.buffer.Length];
                Array.Copy(this.buffer, dest.buffer, this.buffer.Length);
            }
            return dest;
        }

        /// <summary>
        /// Compares every field except HeadOffset. buffer is compared by reference, so a Clone with
        /// a non-null buffer never equals its source. Two null operands are equal, and a null
        /// operand never equals a non-null one.
        /// </summary>
        public static bool operator ==(ZHDBINHead par1, ZHDBINHead par2)
        {
            if (ReferenceEquals(par1, par2)) return true;
            if (ReferenceEquals(par1, null) || ReferenceEquals(par2, null)) return false;
            if (par1.buffer != par2.buffer)
                return false;
            if (par1.FilePath != par2.FilePath)
                return false;
            if (par1.m_dDLA != par2.m_dDLA)
                return false;
            if (par1.m_dDLO != par2.m_dDLO)
                return false;
            if (par1.m_dGLAMN != par2.m_dGLAMN)
                return false;
            if (par1.m_dGLAMX != par2.m_dGLAMX)
                return false;
            if (par1.m_dGLOMN != par2.m_dGLOMN)
                return false;
            if (par1.m_dGLOMX != par2.m_dGLOMX)
                return false;
            if (par1.m_Kind != par2.m_Kind)
                return false;
            if (par1.m_Model != par2.m_Model)
                return false;
            if (par1.m_Move != par2.m_Move)
                return false;
            if (par1.m_Name != par2.m_Name)
                return false;
            if (par1.m_NLA != par2.m_NLA)
                return false;
            if (par1.m_NLO != par2.m_NLO)
                return false;
            return true;
        }

        /// <summary>
        /// Mirrors == check for check with the opposite result, so HeadOffset is ignored here as
        /// well.
        /// </summary>
        public static bool operator !=(ZHDBINHead par1, ZHDBINHead par2)
        {
            if (ReferenceEquals(par1, par2)) return false;
            if (ReferenceEquals(par1, null) || ReferenceEquals(par2, null)) return true;
            if (par1.buffer != par2.buffer)
                return true;
            if (par1.FilePath != par2.FilePath)
                return true;
            if (par1.m_dDLA != par2.m_dDLA)
                return true;
            if (par1.m_dDLO != par2.m_dDLO)
                return true;
            if (par1.m_dGLAMN != par2.m_dGLAMN)
                return true;
            if (par1.m_dGLAMX != par2.m_dGLAMX)
                return true;
            if (par1.m_dGLOMN != par2.m_dGLOMN)
                return true;
            if (par1.m_dGLOMX != par2.m_dGLOMX)
                return true;
            if (par1.m_Kind != par2.m_Kind)
                return true;
            if (par1.m_Model != par2.m_Model)
                return true;
            if (par1.m_Move != par2.m_Move)
                return true;
            if (par1.m_Name != par2.m_Name)
                return true;
            if (par1.m_NLA != par2.m_NLA)
                return true;
            if (par1.m_NLO != par2.m_NLO)
                return true;
            return false;
        }

        /// <summary>
        /// Numeric fields start at 0 and Name at null until a reader fills them.
        /// </summary>
        public ZHDBINHead()
        {
            buffer = null;
            HeadOffset = 0;
            FilePath = "";
        }
    }
}
