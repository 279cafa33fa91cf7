/*
 * Gathers the program's file I/O as static methods: loaders that fill caller-supplied lists and
 * header objects through ref parameters, writers that take output paths plus result data, and
 * report builders that return a string. As written, each body returns a fixed value (true for the
 * loaders, null for the report builders, 0 for the int methods) and leaves its ref arguments
 * unchanged. Every method is marked NoInlining, so the JIT keeps each one as its own call frame.
 */
using System.Runtime;
using System.Collections.Generic;
using GPSData;
using System.Runtime.CompilerServices;
using System.Diagnostics.CodeAnalysis;

namespace IonoMultipath
{
    public class FileOperation
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
			public static void readGnssOFile(string GnssOpath, ref List<EpochObserv> gnssObs, ref int frequencyNum)
        	{ }
        [MethodImpl(MethodImplOptions.NoInlining)]
			public static bool Load_NFile(string FILESTRING, ref List<NavData> list, ref NFileHeader ion)
        	{ return true; }
        [MethodImpl(MethodImplOptions.NoInlining)]
			public static bool Load_CFile(string FILESTRING, ref List<CMPNav> list, ref NFileHeader ion)
        	{ return true; }
        /// <summary>
        /// Unlike Load_NFile and Load_CFile, this loader receives the leap-second count as a ref
        /// double rather than through an NFileHeader, whose LeapSeconds field is an int.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
			public static bool Load_GFile(string FILESTRING, ref List<GLONav> listSat, ref double LeapSeconds)
        	{ return true; }
        [MethodImpl(MethodImplOptions.NoInlining)]
			public static void writeSFile(string sPath, SFileData sData)
        	{ }
        /// <summary>
        /// This overload takes a list instead of a single record, and the Tri variants below also
        /// take lists.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
			public static void writeSFile(string sPath, List<SFileData> listSData)
        	{ }
        [MethodImpl(MethodImplOptions.NoInlining)]
			public static void writeTriSFile(string sPath, List<SFileData> listSData)
        	{ }
        [MethodImpl(MethodImplOptions.NoInlining)]
			public static string writeHtmlReportFile(SFileData sData)
        	{ return null; }
        [MethodImpl(MethodImplOptions.NoInlining)]
			public static string writeHtmlReportFile(List<SFileData> listSData)
        	{ return null; }
        [MethodImpl(MethodImplOptions.NoInlining)]
			public static string writeTriHtmlReportFile(List<SFileData> listSData)
        	{ return null; }
        [MethodImpl(MethodImplOptions.NoInlining)]
			public static void writeIonFile(string ionPath, string iodPath, List<List<IonData>> ionSvs)
        	{ }
        [MethodImpl(MethodImplOptions.NoInlining)]
			public static void writeIonAbFile(string ionPath, List<IonData> ion)
        	{ }
        [MethodImpl(MethodImplOptions.NoInlining)]
			public static void writeMPFile(string mp1Path, string mp2Path, List<List<MpData>> MpSVs)
        	{ }
        [MethodImpl(MethodImplOptions.NoInlining)]
			public static int IdentifySatSys(int prn, ref int satSys)
        	{ return 0; }
        [MethodImpl(MethodImplOptions.NoInlining)]
			public static int WriteRinexOFile_L1Data(EpochObserv[] obsData, string fullPath)
        	{ return 0; }
    }
}
