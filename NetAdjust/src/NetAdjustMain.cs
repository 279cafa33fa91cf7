/*
 * Holds the state of a network adjustment project in public fields: project path, two version
 * numbers, control points, adjust points, 3D lines, a config object and a result manager. Public
 * methods load and output control point files, add single points and 3D lines, and start
 * adjustments. Private per-kind adjustment methods each take an AdjustBaseResult by ref, so a
 * callee can replace the caller's result object. Each bool-returning method shown returns true
 * whatever its arguments.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace NetAdjust
{
    public class NetAdjustMain
    {
        public string ProjectPath;

       
        public double CurrentVersion;

        public double projectVersion;

        public List<ControlPoint> ControlPoints;

        public NetAdjustConfig AjustConfig;

        public event AdjustInfoEvent AdjustInfoMsg
        {
            // Synchronized on an instance accessor locks on this object, so concurrent subscribe
            // and unsubscribe calls run one at a time.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
            }
        }

        public NetAdjustMain()
        {

        }
        public List<AdjustPoint> Points;

        public List<Adjust3DLine> Lines;



        private AdjustInfoEvent s;



        public AdjustResultManage AdjustResultMa;




        public void SaveAdjustData()
        {

        }

        public bool GetSavedAdjustData(string savePath)
        {
           
            return true;
        }

        public bool LoadCPFile(int type, string FilePath)
        {
            return true;
        }

        public bool OutputCPFile(int type, string FilePath, double Ver)
        {
            return true;
        }

        public void ClearAllAjustData()
        {
            
        }

        public bool AddOneAjustPoint(string name, Position.SpatialPosition spaPos, Position.PlanePosition planePos)
        {
            return true;
        }

        public bool AddOne3DLine(string LineName, string AStationName, string BStationName, double DX, double DY, double DZ, Algorithm.Matrix DXYZ)
        {
            return true;
        }


        public void SetProjectPath(string strPath)
        {
           
        }

        public void ClearAllControlPintsSelection()
        {
            
        }

        public void BeginAutoAdjust()
        {
           
        }

        public void BeginOneNetAdjust(AdjustType AdType)
        {
        }

        /// <summary>
        /// IsFreeAdjust is passed in by the caller, so one method serves both the free and the
        /// constrained WGS84 case.
        /// </summary>
        private bool WGS84NetAdjust(bool IsFreeAdjust, ref AdjustBaseResult AdjustResult)
        {
            return true;
        }

        private bool LocalNetAdjust(ref AdjustBaseResult AdjustResult)
        {

            return true;
        }

        private bool Local2DNetAdjust(ref AdjustBaseResult AdjustResult, bool IsSingle)
        {

            return true;
        }


        /// <summary>
        /// C# requires both out flags to be assigned on every return path, so they are set to true
        /// before returning.
        /// </summary>
        private bool Local2DNetAdjustOnce(ref AdjustBaseResult AdjustResult, bool isCalDm, bool isCalDa, out bool nextIsCalDm, out bool nextIsCalDa)
        {
            nextIsCalDm = true;
            nextIsCalDa = true;

            return true;
        }

        public void PostMsg(string str, AdjustInfoType type)
        {
        }


        private bool Local2DNetAdjustSingle(ref AdjustBaseResult AdjustResult)
        {

            return true;
        }

    }
}
