/*
 * Describes the header of a binary grid file and reads single grid values from it.
 * ReadHGridFileHead or ReadXYGridFileHead opens a file and picks a byte layout by a type code from
 * 1 to 4. It fills a caller's head object with grid bounds, spacing, counts and flags, and records
 * the path; both methods return false on any exception instead of throwing. GetValueAt then needs
 * a BinaryReader that the caller opened on the same file: it turns a row and a column into a byte
 * offset past HeadOffset and reads one float there. Clone copies every header field, HeadOffset,
 * FilePath and a copy of buffer, and the equality operators compare all of these except
 * HeadOffset.
 */
using System;
using System.Text;
using System.IO;
using System.Windows.Forms;

namespace QUADATIA.CoordLib
{
    /// <summary>
    /// 地壳运动模型文件的文件头结构
    /// </summary>
    public class ZHDBINHead : ICustomClass
    {
        /// <summary>
        /// 存储属性管理器用于自动生成属性窗口的内容.
        /// </summary>
        PropertyList m_PublicProperties = new PropertyList();

        /// <summary>
        /// 存储属性管理器用于自动生成属性窗口的内容.
        /// </summary>
        public PropertyList PublicProperties
        {
            get
            {
                return m_PublicProperties;
            }
            set
            {
                m_PublicProperties = value;
            }
        }
        /// <summary>
        /// 格网最小纬度(弧度)
        /// </summary>
        private double m_GLAMN;

        /// <summary>
        /// 格网最小纬度--弧度
        /// </summary>
        public double GLAMN
        {
            get { return m_GLAMN; }
        }

        /// <summary>
        /// 格网最小纬度:度分格式
        /// </summary>
        public string szGLAMN
        {
            // Formats the stored value with one decimal place and no unit conversion, using the
            // current culture; e.g. 0.5236 gives "0.5".
            get { return String.Format("{0:F1}", m_GLAMN); }
        }

        /// <summary>
        /// 格网最小经度(弧度)
        /// </summary>
        private double m_GLOMN;

        /// <summary>
        /// 格网最小经度 --弧度
        /// </summary>
        public double GLOMN
        {
            get { return m_GLOMN; }
        }

        /// <summary>
        /// 格网最小经度:度分格式
        /// </summary>
        public string szGLOMN
        {
            // Uses the same one-decimal formatting as szGLAMN, applied to the raw stored value.
            get { return String.Format("{0:F1}", m_GLOMN); }
        }

        /// <summary>
        /// 格网纬度间隔(弧度)
        /// </summary>
        private double m_DLA;

        /// <summary>
        /// 格网纬度间隔 -- 弧度
        /// </summary>
        public double DLA
        {
            get { return m_DLA; }
        }

        /// <summary>
        /// 格网纬度间隔:度分格式
        /// </summary>
        public string szDLA
        {
            // Multiplies the stored interval by 60 before formatting it; e.g. 0.5 gives "30.0".
            get { return String.Format("{0:F1}", m_DLA * 60); }
        }

        /// <summary>
        /// 格网经度间隔(弧度)
        /// </summary>
        private double m_DLO;

        /// <summary>
        /// 经度间隔(弧度)
        /// </summary>
        public double DLO
        {
            get { return m_DLO; }
        }
        /// <summary>
        /// 经度间隔:度分格式
        /// </summary>
        public string szDLO
        {
            // Multiplies by 60 as szDLA does; e.g. 0.25 gives "15.0".
            get { return String.Format("{0:F1}", m_DLO * 60); }
        }

        /// <summary>
        /// 纬度格网数
        /// </summary>
        private int m_NLA;

        /// <summary>
        /// 格网纬度数
        /// </summary>
        public int NLA
        {
            // GetValueAt uses this row count only to count rows from the last one; the type-4
            // layouts set it to 0.
            get { return m_NLA; }
        }

        /// <summary>
        /// 经度格网数
        /// </summary>
        private int m_NLO;

        /// <summary>
        /// 格网经度数
        /// </summary>
        public int NLO
        {
            // This is the row width in cells for every index in GetValueAt; e.g. with NLO 20, row
            // 2 starts at cell 40.
            get { return m_NLO; }
        }

        /// <summary>
        /// Only the type-1 layout reads this value from the file; the other layouts fix it at 0, 1
        /// or 2.
        /// </summary>
        private int m_Kind;

        public int Kind
        {
            get { return m_Kind; }
        }


        /// <summary>
        /// 格网最大经度(弧度)
        /// </summary>
        private double m_GLOMX;

        /// <summary>
        /// 格网最大经度 -- 弧度
        /// </summary>
        public double GLOMX
        {
            get { return m_GLOMX; }
        }

        /// <summary>
        /// 格网最大经度:度分格式
        /// </summary>
        public string szGLOMX
        {
            // Uses the same one-decimal formatting as szGLAMN.
            get { return String.Format("{0:F1}", m_GLOMX); }
        }


        /// <summary>
        /// 格网最大纬度(弧度)
        /// </summary>
        private double m_GLAMX;

        /// <summary>
        /// 格网最大纬度 -- 弧度
        /// </summary>
        public double GLAMX
        {
            get { return m_GLAMX; }
        }

        /// <summary>
        /// 格网最大纬度:度分格式
        /// </summary>
        public string szGLAMX
        {
            // Uses the same one-decimal formatting as szGLAMN.
            get { return String.Format("{0:F1}", m_GLAMX); }
        }


        /// <summary>
        /// Type 1 reads this value from the file and type 2 in ReadHGridFileHead derives it from a
        /// 16-bit field; the other layouts fix it at 2 or 4. It is the only header value with a
        /// public setter.
        /// </summary>
        private int m_Model;

        /// <summary>
        /// 文件模型，1 地壳运动    2 GGF
        /// </summary>
        public int Model
        {
            get { return m_Model; }
            set { m_Model = value; }
        }

        /// <summary>
        /// Chooses the indexing in GetValueAt: 1 counts rows from the last one, and any other value
        /// counts from the first unless the name starts with GGF. Only type 1 reads it from the
        /// file; the other layouts set 0.
        /// </summary>
        private int m_Move;

        /// <summary>
        /// 差值方向 0--横向 1--纵向  （2D数据）
        /// </summary>
        public int Move
        {
            get { return m_Move; }
        }

        /// <summary>
        /// ReadHGridFileHead gives this name a ZGF:, GGF: or GRD: prefix or sets it to BinGEOID99.
        /// ReadXYGridFileHead uses the file text as it is or sets GEOID99, adding GRD: only for
        /// type 4. GetValueAt tests its first three characters.
        /// </summary>
        private string m_Name;

        /// <summary>
        /// 文件名称
        /// </summary>
        public string Name
        {
            get { return m_Name; }
        }

        /// <summary>
        /// 定位到特定格点,读取值
        /// </summary>
        /// <param name="bReader"></param>
        /// <param name="Hi"></param>
        /// <param name="Wi"></param>
        /// <returns></returns>
        public float GetValueAt(BinaryReader bReader, int Hi, int Wi, int dimention, int col)
        {
            // Hi is the row and Wi is the column. dimention 1 means one float per cell; 2 means
            // two floats per cell, where col 1 picks the first and any other col picks the second.
            int index = 0;
            // Name must hold at least three characters, or Substring throws before any read.
            if (Move == 1)
            {
                // 纵向增长
                if (Name.Substring(0, 3) == "GGF")
                {
                    // After the message, both branches are left without a read, so the method
                    // returns 0.
                    MessageBox.Show("error in Get Value ,unsuported file");
                }
                else
                {
                    // Counts rows from the last one: NLA 10, NLO 20, Hi 0 and Wi 3 give
                    // (10-0-1)*20+3 = 183, which is byte HeadOffset+732 for one float per cell.
                    index = ((NLA - Hi - 1) * NLO + Wi);
                    // If dimention is neither 1 nor 2, no Seek happens, and the float is read from
                    // wherever the stream currently stands.
                    if (dimention == 1)
                    {
                        bReader.BaseStream.Seek(HeadOffset + index * 4, SeekOrigin.Begin);
                    }
                    else if (dimention == 2)
                    {
                        if (col == 1)
                        {
                            // With two floats, each cell takes 8 bytes: cell 183 starts at
                            // HeadOffset+1464, and its second value is at +1468.
                            bReader.BaseStream.Seek(HeadOffset + index * 8, SeekOrigin.Begin);
                        }
                        else
                        {
                            bReader.BaseStream.Seek(HeadOffset + index * 8 + 4, SeekOrigin.Begin);
                        }
                    }

                    // BitConverter uses the machine's byte order. Near the end of the stream
                    // ReadBytes returns fewer than 4 bytes, and ToSingle then throws.
                    byte[] buf = bReader.ReadBytes(4);
                    return (float)(BitConverter.ToSingle(buf, 0));
                }
            }
            else
            {
                // 横向增长
                if (Name.Substring(0, 3) == "GGF")
                {
                    // 这种是垂直格网方式,转换一个NLO和NLA,使其变成水平方式的
                    index = ((NLA - Hi - 1) * NLO + Wi);
                    // Uses the same offsets as the Move 1 case. A type-2 head from
                    // ReadHGridFileHead, with a GGF: name and Move 0, takes this path.
                    if (dimention == 1)
                    {
                        bReader.BaseStream.Seek(HeadOffset + index * 4, SeekOrigin.Begin);
                    }
                    else if (dimention == 2)
                    {
                        if (col == 1)
                        {
                            bReader.BaseStream.Seek(HeadOffset + index * 8, SeekOrigin.Begin);
                        }
                        else
                        {
                            bReader.BaseStream.Seek(HeadOffset + index * 8 + 4, SeekOrigin.Begin);
                        }
                    }

                    byte[] buf = bReader.ReadBytes(4);
                    return (float)(BitConverter.ToSingle(buf, 0));
                }
                else
                {
                    // Counts rows from the first one: NLO 20, Hi 2 and Wi 3 give 43, which is byte
                    // HeadOffset+172 for one float per cell.
                    index = (Hi * NLO + Wi);
                    if (dimention == 1)
                    {
                        bReader.BaseStream.Seek(HeadOffset + index * 4, SeekOrigin.Begin);
                    }
                    else if (dimention == 2)
                    {
                        if (col == 1)
                        {
                            bReader.BaseStream.Seek(HeadOffset + index * 8, SeekOrigin.Begin);
                        }
                        else
                        {
                            bReader.BaseStream.Seek(HeadOffset + index * 8 + 4, SeekOrigin.Begin);
                        }
                    }

                    byte[] buf = bReader.ReadBytes(4);
                    return (float)(BitConverter.ToSingle(buf, 0));
                }
            }

            // Reached only after the GGF message for Move 1.
            return 0;
        }

        /// <summary>
        /// 从大地基准变化格网文件中读取头结构
        /// </summary>
        /// <param name="szGridFile"></param>
        /// <param name="head"></param>
        /// <returns></returns>
        public static bool ReadHGridFileHead(string szGridFile, int nFileType, ref ZHDBINHead head)
        {
            // Any exception is caught and becomes false, such as a missing file or a file too
            // short for its header. In that case head may already be partly filled.
            try
            {
                // The using block disposes the stream even when a read throws.
                using (FileStream gBModelStream = new FileStream(szGridFile, FileMode.Open, FileAccess.Read))
                {
                    // 读文件头
                    BinaryReader bReader = new BinaryReader(gBModelStream);
                    // A code other than 1 to 4 reads nothing and leaves head's fields as they
                    // were, apart from FilePath, and the method still returns true.
                    switch (nFileType)
                    {
                        case 1:  // 地壳运动
                            // Six doubles from byte 8 end at 56, and five 32-bit counts end at 76.
                            // The name is then taken from byte 86, and the values start at 96.
                            bReader.BaseStream.Seek(8, SeekOrigin.Begin);
                            head.m_GLAMN = bReader.ReadDouble();
                            head.m_GLAMX = bReader.ReadDouble();
                            head.m_GLOMN = bReader.ReadDouble();
                            head.m_GLOMX = bReader.ReadDouble();
                            head.m_DLA = bReader.ReadDouble();
                            head.m_DLO = bReader.ReadDouble();
                            // Counts are read unsigned and cast to int, so a stored value above
                            // int.MaxValue becomes negative.
                            head.m_NLA = (int)bReader.ReadUInt32();
                            head.m_NLO = (int)bReader.ReadUInt32();
                            head.m_Kind = (int)bReader.ReadUInt32();
                            head.m_Model = (int)bReader.ReadUInt32();
                            head.m_Move = (int)bReader.ReadUInt32();

                            bReader.BaseStream.Seek(86, SeekOrigin.Begin);
                            // ReadChars decodes with the reader's default UTF-8 encoding, so 10
                            // characters equal 10 bytes only when the text is single-byte.
                            char[] szBuf = bReader.ReadChars(10);
                            StringBuilder m_szName = new StringBuilder();
                            m_szName.Append(szBuf);
                            // The ZGF: prefix keeps GetValueAt off its GGF branches.
                            head.m_Name = "ZGF:" + m_szName.ToString();
                            head.HeadOffset = 96;
                            break;
                        case 2:  // 久月模型

                            // Type 2 layout: a 32-character name at 16, then six doubles and two
                            // counts, a 16-bit value at 136, and data from 146. The doubles are
                            // read straight after the 32 bytes of the name.
                            bReader.BaseStream.Seek(16, SeekOrigin.Begin);
                            // Any zero bytes among the 32 decode to '\0' characters and stay in
                            // the name.
                            char[] szBuf2 = Encoding.UTF8.GetChars(bReader.ReadBytes(32));
                            StringBuilder m_szName2 = new StringBuilder();
                            m_szName2.Append(szBuf2);
                            // The GGF: prefix sends GetValueAt to its last-row-first branch when
                            // Move is 0.
                            head.m_Name = "GGF:" + m_szName2.ToString();
                            head.m_GLAMN = bReader.ReadDouble();
                            head.m_GLAMX = bReader.ReadDouble();
                            head.m_GLOMN = bReader.ReadDouble();
                            head.m_GLOMX = bReader.ReadDouble();
                            head.m_DLA = bReader.ReadDouble();
                            head.m_DLO = bReader.ReadDouble();
                            head.m_NLA = (int)bReader.ReadUInt32();
                            head.m_NLO = (int)bReader.ReadUInt32();

                            bReader.BaseStream.Seek(136, SeekOrigin.Begin);
                            // Model is this 16-bit value minus 1; e.g. 3 gives 2, and 0 gives -1.
                            ushort offset = bReader.ReadUInt16();

                            head.m_Model = offset - 1;
                            head.m_Move = 0;
                            head.m_Kind = 1;

                            bReader.BaseStream.Seek(146, SeekOrigin.Begin);
                            head.HeadOffset = 146;

                            break;
                        case 3: // 新疆GGF，以下信息是与文件本身有冲突的
                            // There is no Seek here: a new stream stands at byte 0, so four
                            // doubles and three counts fill bytes 0 to 43, and the values start at
                            // 44.
                            head.m_GLAMN = bReader.ReadDouble();
                            head.m_GLOMN = bReader.ReadDouble();
                            head.m_DLA = bReader.ReadDouble();
                            head.m_DLO = bReader.ReadDouble();
                            head.m_NLA = (int)bReader.ReadUInt32();
                            head.m_NLO = (int)bReader.ReadUInt32();
                            // The Kind read here is replaced by 1 below.
                            head.m_Kind = (int)bReader.ReadUInt32();

                            // 如果是这样的数据,只读4个值，再根据分辨率计算其他的
                            head.m_GLAMX = head.GLAMN + (head.NLA - 1) * head.DLA;
                            // E.g. GLOMN 100, NLO 21 and DLO 0.25 give a GLOMX of 105, the last
                            // grid node.
                            head.m_GLOMX = head.GLOMN + (head.NLO - 1) * head.DLO;
                            head.m_Model = 2;
                            head.m_Move = 0;
                            head.m_Kind = 1;

                            head.m_Name = "BinGEOID99";
                            head.HeadOffset = 44;
                            break;
                        case 4: // GRD文件
                            // This layout starts at byte 0 with the longitude bounds before the
                            // latitude bounds and DLO before DLA; the six doubles fill 48 bytes.
                            bReader.BaseStream.Seek(0, SeekOrigin.Begin);
                            head.m_GLOMN = bReader.ReadDouble();
                            head.m_GLOMX = bReader.ReadDouble();
                            head.m_GLAMN = bReader.ReadDouble();
                            head.m_GLAMX = bReader.ReadDouble();
                            head.m_DLO = bReader.ReadDouble();
                            head.m_DLA = bReader.ReadDouble();
                            // With both counts at 0 and a GRD: name, GetValueAt's index reduces to
                            // Wi for every row.
                            head.m_NLO = 0;
                            head.m_NLA = 0;
                            head.m_Model = 4;
                            head.m_Move = 0;       // 横纵格网
                            head.m_Kind = 0;

                            head.m_Name = "GRD:" + szGridFile;
                            head.HeadOffset = 48;
                            break;
                    }
                    // This is reached only when no read throws, so a failed read leaves FilePath
                    // unchanged.
                    head.FilePath = szGridFile;

                    // 关闭输入文件
                    bReader.Close();
                    gBModelStream.Close();
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 从大地基准变化格网文件中读取头结构
        /// </summary>
        /// <param name="szGridFile"></param>
        /// <param name="head"></param>
        /// <returns></returns>
        public static bool ReadXYGridFileHead(string szGridFile, int nFileType, ref ZHDBINHead head)
        {
            // Reads the same four layouts as ReadHGridFileHead, but the names get no prefix. The
            // type 1, 2 and 3 cases leave HeadOffset at whatever value head already held.
            try
            {
                using (FileStream gBModelStream = new FileStream(szGridFile, FileMode.Open, FileAccess.Read))
                {
                    // 读文件头
                    BinaryReader bReader = new BinaryReader(gBModelStream);
                    switch (nFileType)
                    {
                        case 1:  // 地壳运动
                            bReader.BaseStream.Seek(8, SeekOrigin.Begin);
                            head.m_GLAMN = bReader.ReadDouble();
                            head.m_GLAMX = bReader.ReadDouble();
                            head.m_GLOMN = bReader.ReadDouble();
                            head.m_GLOMX = bReader.ReadDouble();
                            head.m_DLA = bReader.ReadDouble();
                            head.m_DLO = bReader.ReadDouble();
                            head.m_NLA = (int)bReader.ReadUInt32();
                            head.m_NLO = (int)bReader.ReadUInt32();
                            head.m_Kind = (int)bReader.ReadUInt32();
                            head.m_Model = (int)bReader.ReadUInt32();
                            head.m_Move = (int)bReader.ReadUInt32();

                            bReader.BaseStream.Seek(86, SeekOrigin.Begin);
                            char[] szBuf = bReader.ReadChars(10);
                            StringBuilder m_szName = new StringBuilder();
                            m_szName.Append(szBuf);
                            // Without a ZGF: prefix, GetValueAt's GGF test looks at the file's own
                            // name text.
                            head.m_Name = m_szName.ToString();
                            break;
                        case 2:  // 久月模型
                            // The 16-bit field at byte 136 is not read here; Model and Kind are
                            // both fixed at 2 below.
                            bReader.BaseStream.Seek(16, SeekOrigin.Begin);
                            char[] szBuf2 = Encoding.UTF8.GetChars(bReader.ReadBytes(32));
                            StringBuilder m_szName2 = new StringBuilder();
                            m_szName2.Append(szBuf2);
                            head.m_Name = m_szName2.ToString();
                            head.m_GLAMN = bReader.ReadDouble();
                            head.m_GLAMX = bReader.ReadDouble();
                            head.m_GLOMN = bReader.ReadDouble();
                            head.m_GLOMX = bReader.ReadDouble();
                            head.m_DLA = bReader.ReadDouble();
                            head.m_DLO = bReader.ReadDouble();
                            head.m_NLA = (int)bReader.ReadUInt32();
                            head.m_NLO = (int)bReader.ReadUInt32();

                            head.m_Model = 2;
                            head.m_Move = 0;
                            head.m_Kind = 2;
                            break;
                        case 3: // 新疆GGF，以下信息是与文件本身有冲突的
                            // Reads four doubles and two counts, 40 bytes in all, with no Kind
                            // field, and derives the maxima as ReadHGridFileHead does.
                            head.m_GLAMN = bReader.ReadDouble();
                            head.m_GLOMN = bReader.ReadDouble();
                            head.m_DLA = bReader.ReadDouble();
                            head.m_DLO = bReader.ReadDouble();
                            head.m_NLA = (int)bReader.ReadUInt32();
                            head.m_NLO = (int)bReader.ReadUInt32();

                            // 如果是这样的数据,只读4个值，再根据分辨率计算其他的
                            head.m_GLAMX = head.GLAMN + (head.NLA - 1) * head.DLA;
                            head.m_GLOMX = head.GLOMN + (head.NLO - 1) * head.DLO;
                            head.m_Model = 2;
                            head.m_Move = 0;
                            head.m_Name = "GEOID99";
                            head.m_Kind = 2;
                            break;
                        case 4: // GRD文件
                            bReader.BaseStream.Seek(0, SeekOrigin.Begin);
                            head.m_GLOMN = bReader.ReadDouble();
                            head.m_GLOMX = bReader.ReadDouble();
                            head.m_GLAMN = bReader.ReadDouble();
                            head.m_GLAMX = bReader.ReadDouble();
                            head.m_DLO = bReader.ReadDouble();
                            head.m_DLA = bReader.ReadDouble();
                            head.m_NLO = 0;
                            head.m_NLA = 0;
                            head.m_Model = 4;
                            head.m_Move = 0;       // 横纵格网
                            head.m_Kind = 0;
                            head.m_Name = "GRD:" + szGridFile;
                            // Type 4 is the only layout in this method that sets HeadOffset.
                            head.HeadOffset = 48;
                            break;
                    }
                    // 关闭输入文件
                    bReader.Close();
                    gBModelStream.Close();
                }
                // Set after the using block, but still skipped when a read throws.
                head.FilePath = szGridFile;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Nothing in this file fills this field. Clone copies its bytes, while the equality
        /// operators compare it by reference.
        /// </summary>
        public byte[] buffer = null;

        /// <summary>
        /// Holds the byte position of the first grid value and is added to every Seek in
        /// GetValueAt. ReadHGridFileHead sets it to 96, 146, 44 or 48, depending on the layout.
        /// </summary>
        public int HeadOffset = 0;

        /// <summary>
        /// 模型文件绝对路径
        /// </summary>
        public string FilePath = "";

        /// <summary>
        /// The clone gets its own new PropertyList rather than the source's. Because == compares
        /// buffer by reference, a clone whose buffer is non-null is not == to its source.
        /// </summary>
        public ZHDBINHead Clone()
        {
            ZHDBINHead quadatiaBinHead = new ZHDBINHead();

            quadatiaBinHead.HeadOffset = HeadOffset;
            quadatiaBinHead.FilePath = FilePath;
            quadatiaBinHead.m_DLA = m_DLA;//格网纬度间隔 -- 弧度
            quadatiaBinHead.m_DLO = m_DLO;//格网经度间隔(弧度)
            quadatiaBinHead.m_GLAMN = m_GLAMN;//格网最小纬度(弧度)
            quadatiaBinHead.m_GLAMX = m_GLAMX;//格网最大纬度 -- 弧度
            quadatiaBinHead.m_GLOMN = m_GLOMN;//格网最小经度(弧度)
            quadatiaBinHead.m_GLOMX = m_GLOMX;//格网最大经度(弧度)
            quadatiaBinHead.m_Kind = m_Kind;
            quadatiaBinHead.m_Model = m_Model;
            quadatiaBinHead.m_Move = m_Move;
            quadatiaBinHead.m_Name = m_Name;
            quadatiaBinHead.m_NLA = m_NLA;//纬度格网数
            quadatiaBinHead.m_NLO = m_NLO;//经度格网数
            if (buffer != null)
            {
                quadatiaBinHead.buffer = new byte[buffer.Length];
                Array.Copy(buffer, quadatiaBinHead.buffer, buffer.Length);
            }
            return quadatiaBinHead;
        }


        /// <summary>
        /// Compares every header field plus FilePath, and compares buffer by reference. Two null
        /// operands are equal, and a null operand never equals a non-null one.
        /// </summary>
        public static bool operator ==(ZHDBINHead par1, ZHDBINHead par2)
        {
            if (ReferenceEquals(par1, par2)) return true;
            if (ReferenceEquals(par1, null) || ReferenceEquals(par2, null)) return false;
            // Doubles are compared with ==, so a NaN in any bound or interval makes the heads
            // unequal; HeadOffset is not compared.
            return (par1.buffer == par2.buffer && par1.FilePath == par2.FilePath
                && par1.m_DLA == par2.m_DLA//格网纬度间隔 -- 弧度
                && par1.m_DLO == par2.m_DLO//格网经度间隔(弧度)
                && par1.m_GLAMN == par2.m_GLAMN//格网最小纬度(弧度)
                && par1.m_GLAMX == par2.m_GLAMX//格网最大纬度 -- 弧度
                && par1.m_GLOMN == par2.m_GLOMN//格网最小经度(弧度)
                && par1.m_GLOMX == par2.m_GLOMX//格网最大经度(弧度)
                && par1.m_Kind == par2.m_Kind && par1.m_Model == par2.m_Model && par1.m_Move == par2.m_Move
                && par1.m_Name == par2.m_Name
                && par1.m_NLA == par2.m_NLA//纬度格网数
                && par1.m_NLO == par2.m_NLO//经度格网数
                );
        }


        /// <summary>
        /// Returns exactly the negation of ==, field by field, with the same null handling.
        /// </summary>
        public static bool operator !=(ZHDBINHead par1, ZHDBINHead par2)
        {
            if (ReferenceEquals(par1, par2)) return false;
            if (ReferenceEquals(par1, null) || ReferenceEquals(par2, null)) return true;

            return (par1.buffer != par2.buffer || par1.FilePath != par2.FilePath
                || par1.m_DLA != par2.m_DLA//格网纬度间隔 -- 弧度
                || par1.m_DLO != par2.m_DLO//格网经度间隔(弧度)
                || par1.m_GLAMN != par2.m_GLAMN//格网最小纬度(弧度)
                || par1.m_GLAMX != par2.m_GLAMX//格网最大纬度 -- 弧度
                || par1.m_GLOMN != par2.m_GLOMN//格网最小经度(弧度)
                || par1.m_GLOMX != par2.m_GLOMX//格网最大经度(弧度)
                || par1.m_Kind != par2.m_Kind || par1.m_Model != par2.m_Model || par1.m_Move != par2.m_Move
                || par1.m_Name != par2.m_Name
                || par1.m_NLA != par2.m_NLA//纬度格网数
                || par1.m_NLO != par2.m_NLO//经度格网数
                );
        }
    }
}
