/*
 * Turns one epoch of GPS, GLONASS and COMPASS observations into per-satellite arrays and then into
 * a standalone receiver position. GetFromRaw copies the C1, P2, L1, L2, S1 and S2 values into
 * shared slots and lists usable satellites in prnAll. UpdateDetailInfo computes positions, clocks,
 * velocities, angles and delays for those slots and builds the elevation-filtered lists.
 * GetSinglePosition recomputes satellite positions itself and runs an iteratively reweighted
 * least-squares solution. All three share the slot arrays and lists, so GetFromRaw must run first
 * each epoch, and whichever method runs later overwrites what the other stored.
 */
using System;
using System.Collections.Generic;
namespace GPSData
{
    /// <summary>
    /// Every array here uses the same slot layout. GPS PRN p sits at index p (0-34), GLONASS PRN p
    /// at p + 35 (35-66) and COMPASS PRN p at p + 67 (67-102), which is why all arrays hold 103
    /// entries.
    /// </summary>
    public class UdObsData : BaseObsData
    {
        /********************** Value ************************/
        public double[] S1;
        public double[] S2;
        /// <summary>
        /// Ele and Azi are in radians. Ele comes from Math.Atan, so it lies between -π/2 and π/2.
        /// </summary>
        public double[] Ele;
        public double[] Azi;
        /// <summary>
        /// After UpdateDetailInfo each slot holds the satellite position rotated about the z axis
        /// over the signal travel time. GetSinglePosition later overwrites the same slots with
        /// unrotated positions, so which method ran last decides what is stored here.
        /// </summary>
        public Position.SpatialPosition[] SatePos;
        public double[] Vx;
        public double[] Vy;
        public double[] Vz;
        public double[] SateClk;
        public double[] G;
        public double[] I;
        public double[] T;

        /***************** 自身计算选项 *****************/
        public int OrbitType = 0;//  0=>Brdc ;  1=>Precise ;                   
        /// <summary>
        /// Only entries 0, 1 and 2 are read, as switches for GPS, GLONASS and COMPASS. A zero makes
        /// every method skip that system, so the array needs at least three entries.
        /// </summary>
        public int[] UsedSystem = new int[] { 1, 0, 0, 0, 0, 0 };  //GPS,GLONASS,COMPASS,Galileo,QZSS,IRNSS
        public TropAndIon.TropType Troptype = TropAndIon.TropType.Hopfield;   //对流层模型     
        /*********************************************************************/

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="orbtype">轨道类型： 0=>播发星历</param>
        /// <param name="usedsys">使用的系统</param>
        /// <param name="troptype">对流层模型</param>
        public UdObsData(int orbtype, int[] usedsys, TropAndIon.TropType troptype)
        {
            this.OrbitType = orbtype;
            this.UsedSystem = usedsys;
            this.Troptype = troptype;
            
            // Arrays are sized once and never cleared between epochs. A slot whose satellite is
            // absent keeps its old values, and only the PRN lists say which slots are current.
            S1 = new double[103];
            S2 = new double[103];
            Ele = new double[103];
            Azi = new double[103];
            SateClk = new double[103];
            Vx = new double[103];
            Vy = new double[103];
            Vz = new double[103];
            G = new double[103];
            I = new double[103];
            T = new double[103];
            SatePos = new Position.SpatialPosition[103];
            for (int i = 0; i < 103; i++)
            {
                SatePos[i] = new Position.SpatialPosition();
            }

        }

        /// <summary>
        /// 存储CA,P2,L1,L2四个基本观测值，以及S1,S2两个信噪比
        /// </summary>
        /// <param name="rawobs"></param>
        public void GetFromRaw(EpochObserv rawobs)
        {
            int prn = 0;
            EpochTime = rawobs.EpochTime.Clone();
            prnAll.Clear();
            prnForL1AboveCutAngle.Clear();
            prnForL2AboveCutAngle.Clear();
            prnForL1L2AboveCutAngle.Clear();
            int num1 = rawobs.Gps.obsnum;
            for (int i = 0; i < num1; i++)
            {
                // GPS PRNs of 35 or more have no slot and are dropped; accepted ones are stored at
                // index PRN.
                if (rawobs.Gps.GpsObsevN[i].Prn >= 35) continue;
                prn = rawobs.Gps.GpsObsevN[i].Prn;
                CA[prn] = rawobs.Gps.GpsObsevN[i].C1;
                CY[prn] = rawobs.Gps.GpsObsevN[i].P2;
                L1[prn] = rawobs.Gps.GpsObsevN[i].L1;
                L2[prn] = rawobs.Gps.GpsObsevN[i].L2;
                S1[prn] = rawobs.Gps.GpsObsevN[i].S1;
                S2[prn] = rawobs.Gps.GpsObsevN[i].S2;

                //进行剔除
                if ((!double.IsNaN(CA[prn]) && !double.IsNaN(L1[prn]) && Math.Abs(CA[prn]) > 0) ||
                    (!double.IsNaN(CY[prn]) && !double.IsNaN(L2[prn]) && Math.Abs(CY[prn]) > 0))
                {
                    // A satellite enters prnAll when it has a usable first-frequency pair (C1 and
                    // L1 not NaN, C1 nonzero) or a usable second-frequency pair (P2 and L2 not
                    // NaN, P2 nonzero). Its values are written to the slots either way.
                    prnAll.Add(prn);
                }
            }


            int num2 = rawobs.Glo.obsnum;
            for (int i = 0; i < num2; i++)
            {
                if (rawobs.Glo.GlonassObsevN[i].Prn >= 32) continue;
                // GLONASS slots start after the 35 GPS slots. For example, PRN 5 lands in slot 40,
                // and PRNs of 32 or more are dropped so the index stays below 67.
                prn = rawobs.Glo.GlonassObsevN[i].Prn + 35;
                CA[prn] = rawobs.Glo.GlonassObsevN[i].C1;
                CY[prn] = rawobs.Glo.GlonassObsevN[i].P2;
                L1[prn] = rawobs.Glo.GlonassObsevN[i].L1;
                L2[prn] = rawobs.Glo.GlonassObsevN[i].L2;
                S1[prn] = rawobs.Glo.GlonassObsevN[i].S1;
                S2[prn] = rawobs.Glo.GlonassObsevN[i].S2;

                //进行剔除
                if ((!double.IsNaN(CA[prn]) && !double.IsNaN(L1[prn]) && Math.Abs(CA[prn]) > 0) ||
                    (!double.IsNaN(CY[prn]) && !double.IsNaN(L2[prn]) && Math.Abs(CY[prn]) > 0))
                {
                    prnAll.Add(prn);
                }
            }

            int num3 = rawobs.Cmp.obsnum;
            for (int i = 0; i < num3; i++)
            {
                if (rawobs.Cmp.CmpObsevN[i].Prn >= 36) continue;
                // COMPASS slots follow the 35 GPS and 32 GLONASS slots. For example, PRN 10 lands
                // in slot 77, and PRN 35, the largest accepted, lands in slot 102, the last one.
                prn = rawobs.Cmp.CmpObsevN[i].Prn + 35 + 32;
                CA[prn] = rawobs.Cmp.CmpObsevN[i].C1;
                CY[prn] = rawobs.Cmp.CmpObsevN[i].P2;
                L1[prn] = rawobs.Cmp.CmpObsevN[i].L1;
                L2[prn] = rawobs.Cmp.CmpObsevN[i].L2;
                S1[prn] = rawobs.Cmp.CmpObsevN[i].S1;
                S2[prn] = rawobs.Cmp.CmpObsevN[i].S2;

                //进行剔除
                if ((!double.IsNaN(CA[prn]) && !double.IsNaN(L1[prn]) && Math.Abs(CA[prn]) > 0) ||
                    (!double.IsNaN(CY[prn]) && !double.IsNaN(L2[prn]) && Math.Abs(CY[prn]) > 0))
                {
                    prnAll.Add(prn);
                }
            }
            // The sort matters because GetSinglePosition builds its working list in prnAll order
            // and later finds satellites in it with List.BinarySearch, which needs ascending
            // order.
            prnAll.Sort();      //卫星编号进行排序
        }

        /// <summary>
        /// 更新下列数据：
        /// 卫星坐标，卫星钟错，速度，
        /// 卫星高度角、方位角、两种距离和三种延迟
        /// 更新卫星组别。
        /// 2012.07.31 更新：把高度角改为站星间的高度角。
        /// 注：本类中prnAll中有所有卫星的数据，但是不确定所用的观测值，因此必须在下面的大循环中进行CA[]CY[]L1[]L2[]
        /// </summary>
        /// <param name="StationPos"></param>
        /// <param name="cutAngleMin"></param>
        public void UpdateDetailInfo(Position.SpatialPosition StationPos, double cutAngleMin)
        {
            // cutAngleMin is compared against Ele, which is in radians, so it must be given in
            // radians. StationPos is measured directly against satellite positions, so it must be
            // an Earth-centred position in the same frame.
            prnForL1AboveCutAngle.Clear();
            prnForL2AboveCutAngle.Clear();
            prnForL1L2AboveCutAngle.Clear();

            //使用全部卫星计算高度角和卫星位置
            for (int i = 0; i < prnAll.Count; i++)
            {
                // The first guess of the signal travel time is the C1 value divided by the speed
                // of light; for example, 21,000,000 m gives about 0.07 s.
                int prn = prnAll[i];
                //迭代 （伪距vs钟差）
                double CA_UTCTime = CA[prn] / 2.99792458E8;  //初始化UTC时间
                double dTemp = 0.0;   //卫星的钟差值
                double distance = 0.0;
                double distanceTemp = 0.0;    //用于判断是否迭代满足要求
                Position.SpatialPosition satposition = new Position.SpatialPosition();  //初始化卫星位置
                short satChannel = -99;  //通道号
                bool isSucceeded = false;

                // t_sat is the transmit-time estimate, the receive epoch minus the travel time,
                // and each pass of the loop below refines it.
                GPStime t_sat = EpochTime - CA_UTCTime;
                GPStime t_satTemp = new GPStime();   //用于判断迭代满足要求
                // GPS 卫星
                if (prn < 35)//GPS
                {
                    if (UsedSystem[0] == 0)  //不使用GPS系统
                    {
                        continue;
                    }
                    if (OrbitType == 0)
                    {
                        // Up to 10 passes recompute the transmit time from the latest satellite
                        // clock value. A failed ephemeris lookup ends the loop with isSucceeded
                        // false, and running out of passes without converging also leaves it
                        // false, so the satellite is skipped.
                        for (int w_i = 0; w_i < 10; w_i++)
                        {
                            if (Satellite.GetPositionBRDC(t_sat, prn, out satposition, out dTemp) == true)
                            {
                                distance = Position.SpatialPosition.Distance(satposition, StationPos);
                                t_satTemp = t_sat.Clone();
                                //UpdateDetailInfo
                                distanceTemp = (CA[prn] - distance) / Constant.GPS_LIGHT + dTemp;
                                CA_UTCTime = distance / Constant.GPS_LIGHT + dTemp;
                                // The geometric distance cancels, so the travel time becomes CA/c
                                // + dTemp. With CA = 21,000,100 and distance = 21,000,000,
                                // distanceTemp is 100/c + dTemp, and the sum is 21,000,000/c +
                                // 100/c + dTemp.
                                CA_UTCTime = distance / Constant.GPS_LIGHT + distanceTemp;
                                t_sat = EpochTime - CA_UTCTime;
                                // Convergence means two consecutive transmit-time estimates differ
                                // by less than 1e-8. Since the travel time is CA/c plus the clock
                                // value, this happens once the clock value returned for the new
                                // time stops changing.
                                if (Math.Abs(t_sat - t_satTemp) < 1e-8)
                                {
                                    isSucceeded = true;
                                    break;
                                }
                            }
                            else
                            {
                                isSucceeded = false;
                                break;
                            }
                        }
                    }
                    else
                    {
                        for (int w_i = 0; w_i < 10; w_i++)
                        {
                            if (PreciseSatellite.GetPrecisePositionAndClk(t_sat, prn, out satposition, out dTemp) == true)
                            {
                                distance = Position.SpatialPosition.Distance(satposition, StationPos);
                                t_satTemp = t_sat.Clone();
                                //UpdateDetailInfo
                                distanceTemp = (CA[prn] - distance) / Constant.GPS_LIGHT + dTemp;
                                CA_UTCTime = distance / Constant.GPS_LIGHT + distanceTemp;
                                t_sat = EpochTime - CA_UTCTime;
                                if (Math.Abs(t_sat - t_satTemp) < 1e-8)
                                {
                                    isSucceeded = true;
                                    break;
                                }
                            }
                            else
                            {
                                isSucceeded = false;
                                break;
                            }
                        }
                    }
                    if (isSucceeded == true)   //GPS迭代满足
                    {
                        // 计算速度
                        double dTemp2 = 0.01;
                        // Velocity is a backward difference over 0.01 s: position at t_sat minus
                        // position at t_sat - 0.01, divided by 0.01, so a 30 m change gives 3000
                        // per second. If this second lookup fails, the satellite is skipped and
                        // none of its slots change.
                        Position.SpatialPosition SatPosTemp = new Position.SpatialPosition();
                        double dt2 = 0.0;
                        if (OrbitType == 0)
                        {
                            isSucceeded = Satellite.GetPositionBRDC(t_sat - dTemp2, prn, out SatPosTemp, out dt2);
                        }
                        else
                        {
                            isSucceeded = PreciseSatellite.GetPrecisePositionAndClk(t_sat - dTemp2, prn, out SatPosTemp, out dt2);
                        }
                        if (isSucceeded == true)
                        {
                            Vx[prn] = (satposition.x - SatPosTemp.x) / dTemp2;
                            Vy[prn] = (satposition.y - SatPosTemp.y) / dTemp2;
                            Vz[prn] = (satposition.z - SatPosTemp.z) / dTemp2;
                        }
                        else
                        {
                            continue;
                        }

                        Position.SpatialPosition satPostemp1 = new Position.SpatialPosition();

                        // The position is rotated about the z axis by the angle OMGE × travel
                        // time, with travel time taken as distance over the speed of light. The
                        // result goes into a new object so the original x is still available when
                        // y is computed.
                        double dTemp3 = distance / Constant.GPS_LIGHT;
                        satPostemp1.x = Math.Cos(Constant.OMGE * dTemp3) * satposition.x + Math.Sin(Constant.OMGE * dTemp3) * satposition.y;
                        satPostemp1.y = -1.0 * Math.Sin(Constant.OMGE * dTemp3) * satposition.x + Math.Cos(Constant.OMGE * dTemp3) * satposition.y;
                        satPostemp1.z = satposition.z;

                        SatePos[prn] = satPostemp1.Clone();
                        SateClk[prn] = dTemp;
                    }
                    else
                    {
                        continue;
                    }
                }
                else if (prn > 35 && prn < 67)//GLONASS
                {
                    if (UsedSystem[1] == 0) //不使用GLONASS系统
                    {
                        continue;
                    }

                    if (OrbitType == 0)
                    {
                        for (int w_i = 0; w_i < 10; w_i++)
                        {
                            // The GLONASS routine takes the system's own PRN, so the slot offset
                            // of 35 is removed first; the call also returns the frequency channel.
                            if (GloSatellite.GetGloSatPosInPZ90(prn - 35, t_sat, out satposition, out dTemp, out satChannel) == true)
                            {
                                distance = Position.SpatialPosition.Distance(satposition, StationPos);
                                t_satTemp = t_sat.Clone();
                                //UpdateDetailInfo
                                distanceTemp = (CA[prn] - distance) / Constant.GPS_LIGHT + dTemp;
                                CA_UTCTime = distance / Constant.GPS_LIGHT + distanceTemp;
                                t_sat = EpochTime - CA_UTCTime;
                                if (Math.Abs(t_sat - t_satTemp) < 1e-8)
                                {
                                    isSucceeded = true;
                                    break;
                                }
                            }
                            else
                            {
                                isSucceeded = false;
                                break;
                            }
                        }
                        if (isSucceeded == true)      //GLONASS迭代满足
                        {
                            // 计算速度
                            double dTemp2 = 0.01;
                            Position.SpatialPosition SatPosTemp = new Position.SpatialPosition();
                            short tchanneltemp;
                            double dt2;
                            if (GloSatellite.GetGloSatPosInPZ90(prn - 35, t_sat - dTemp2, out SatPosTemp, out dt2, out tchanneltemp) == true)
                            {
                                Vx[prn] = (satposition.x - SatPosTemp.x) / dTemp2;
                                Vy[prn] = (satposition.y - SatPosTemp.y) / dTemp2;
                                Vz[prn] = (satposition.z - SatPosTemp.z) / dTemp2;

                                double dTemp3 = distance / Constant.GPS_LIGHT;
                                // x is saved before it is overwritten because the y formula needs
                                // the unrotated x. This branch rotates in place, using OMGE1
                                // instead of OMGE.
                                double temp_satpos_x = satposition.x;
                                satposition.x = Math.Cos(Constant.OMGE1 * dTemp3) * satposition.x + Math.Sin(Constant.OMGE1 * dTemp3) * satposition.y;
                                satposition.y = -1.0 * Math.Sin(Constant.OMGE1 * dTemp3) * temp_satpos_x + Math.Cos(Constant.OMGE1 * dTemp3) * satposition.y;


                                Position.SpatialPosition PosPZ90 = new Position.SpatialPosition();

                                // A similarity transform is applied to the rotated position: a
                                // translation, a common scale factor and small cross terms between
                                // the axes. PosPZ90 is what ends up in SatePos.
                                PosPZ90.x = -0.47 + 1.000000022 * (satposition.x - 1.728E-6 * satposition.y - 0.005E-6 * satposition.z);
                                PosPZ90.y = -0.51 + 1.000000022 * (1.728E-6 * satposition.x + satposition.y - 0.012E-6 * satposition.z);
                                PosPZ90.z = -2.00 + 1.000000022 * (0.005E-6 * satposition.x + 0.012E-6 * satposition.y + satposition.z);

                                SatePos[prn] = PosPZ90.Clone();
                                SateClk[prn] = dTemp;
                                channel[prn] = satChannel;
                            }
                            else
                            {
                                continue;
                            }
                        }
                        else
                        {
                            continue;
                        }
                    }
                    else if (OrbitType == 1)//precise    不计算
                    {
                        continue;
                    }
                }
                else if (prn > 67)  //COMPASS
                {
                    if (UsedSystem[2] == 0)  //不计算COMPASS
                    {
                        continue;
                    }
                    if (OrbitType == 0)
                    {
                        for (int w_i = 0; w_i < 10; w_i++)
                        {
                            if (CmpSatellite.GetPositionBRDC(t_sat, prn - 67, out satposition, out dTemp) == true)
                            {
                                distance = Position.SpatialPosition.Distance(satposition, StationPos);
                                t_satTemp = t_sat.Clone();
                                //UpdateDetailInfo
                                distanceTemp = (CA[prn] - distance) / Constant.GPS_LIGHT + dTemp;
                                CA_UTCTime = distance / Constant.GPS_LIGHT + distanceTemp;
                                t_sat = EpochTime - CA_UTCTime;
                                if (Math.Abs(t_sat - t_satTemp) < 1e-8)
                                {
                                    isSucceeded = true;
                                    break;
                                }
                            }
                            else
                            {
                                isSucceeded = false;
                                break;
                            }
                        }
                    }
                    else  //暂不支持计算COMPASS的精密星历
                    {
                        // Precise orbits are not handled for COMPASS, so isSucceeded is false and
                        // the satellite is skipped below.
                        isSucceeded = false;
                    }
                    if (isSucceeded == true)   //COMPASS迭代满足
                    {
                        // 计算速度
                        double dTemp2 = 0.01;
                        Position.SpatialPosition SatPosTemp = new Position.SpatialPosition();
                        double dt2 = 0.0;
                        if (OrbitType == 0)
                        {
                            isSucceeded = CmpSatellite.GetPositionBRDC(t_sat - dTemp2, prn - 67, out SatPosTemp, out dt2);
                        }
                        else //精密星历未更新
                        {
                            isSucceeded = false;   //由于上面已经有相似的判断，多余,
                        }
                        if (isSucceeded == true)
                        {
                            Vx[prn] = (satposition.x - SatPosTemp.x) / dTemp2;
                            Vy[prn] = (satposition.y - SatPosTemp.y) / dTemp2;
                            Vz[prn] = (satposition.z - SatPosTemp.z) / dTemp2;

                            Position.SpatialPosition satPostemp1 = new Position.SpatialPosition();

                            double dTemp4 = distance / Constant.GPS_LIGHT;
                            satPostemp1.x = Math.Cos(Constant.OMGE * dTemp4) * satposition.x + Math.Sin(Constant.OMGE * dTemp4) * satposition.y;
                            satPostemp1.y = -1.0 * Math.Sin(Constant.OMGE * dTemp4) * satposition.x + Math.Cos(Constant.OMGE * dTemp4) * satposition.y;
                            satPostemp1.z = satposition.z;

                            SatePos[prn] = satPostemp1.Clone();
                            SateClk[prn] = dTemp;
                        }
                        else
                        {
                            continue;
                        }
                    }
                    else
                    {
                        continue;
                    }
                }
                /***********************************************************************************************/
                //已经获得所有prn卫星的SatePos[]与SateClk[]，Vx[],Vy[],Vz[]
                /***********************************************************************************************/
                //得到 ZXDP ，进而得到高度角。  计算高度角取arctan，因此高度角范围是-90 ~ +90.
                Position.PlanePosition ZxdpPos = SatePos[prn].ConvertToZxdp(StationPos);
                // The station-centred north, east and up components give the elevation as atan(u /
                // horizontal distance). A satellite straight overhead, with zero horizontal
                // distance, gets π/2 so there is no division by zero.
                if ((ZxdpPos.n * ZxdpPos.n + ZxdpPos.e * ZxdpPos.e) == 0) Ele[prn] = Constant.PI / 2.0;
                else Ele[prn] = Math.Atan(ZxdpPos.u / Math.Sqrt(ZxdpPos.n * ZxdpPos.n + ZxdpPos.e * ZxdpPos.e));
                //得到方位角Azi。
                Azi[prn] = Constant.GetAziRad(ZxdpPos.n, ZxdpPos.e);
                G[prn] = Position.SpatialPosition.Distance(SatePos[prn], StationPos);
                //对流层延迟
                T[prn] = TropAndIon.TropDelay.GetTropDelay(this.Troptype, StationPos, Ele[prn]);
                //电离层延迟
                I[prn] = TropAndIon.IonDelay.GetIon(StationPos,
                      EpochTime.Second,
                      Ele[prn],
                      Azi[prn]);
                //更新高度角截止后的可用卫星列表
                if (Ele[prn] >= cutAngleMin)
                {
                    // A satellite above cutAngleMin joins the L1 list when C1 and L1 are usable,
                    // and the L2 list when P2 and L2 are usable. It joins the L1L2 list only when
                    // both are, so that list is always a subset of the other two.
                    if (!double.IsNaN(CA[prn]) && !double.IsNaN(L1[prn]) && Math.Abs(CA[prn]) > 0)
                    {
                        prnForL1AboveCutAngle.Add(prn);
                        if (!double.IsNaN(CY[prn]) && !double.IsNaN(L2[prn]) && Math.Abs(CY[prn]) > 0)
                        {
                            prnForL1L2AboveCutAngle.Add(prn);
                        }
                    }
                    if (!double.IsNaN(CY[prn]) && !double.IsNaN(L2[prn]) && Math.Abs(CY[prn]) > 0)
                    {
                        prnForL2AboveCutAngle.Add(prn);
                    }
                }//只要满足高度角为真才更新可用星列表
                else
                {
                    // Below the cutoff the satellite's positions, angles and delays are still
                    // stored; it is only left out of the three lists.
                    continue;
                }
            }//大循环for
            prnForL1AboveCutAngle.Sort();
            prnForL2AboveCutAngle.Sort();
            prnForL1L2AboveCutAngle.Sort();
        }

        /// <summary>
        /// 单点定位改进后的版本，应该比之前的更加准确。注意是两步定位法。
        /// 注意：本方法首先必须调用UpdateDetailInfo() 更新卫星信息，然后才能调用本方法。
        /// </summary>
        /// <param name="trueAntiHeight"></param>
        /// <param name="siglePosResult"></param>
        /// <returns></returns>
        public bool GetSinglePosition(double trueAntiHeight, out EpochPosResult siglePosResult)
        {
            int i = 0, j = 0;
            int nGPS = 0, nGlonass = 0, nCompass = 0, prn = 0;
            // Step 1 reads only what GetFromRaw stored: prnAll, CA and L1. Satellite positions,
            // clocks and velocities are recomputed here, overwriting whatever UpdateDetailInfo
            // left in the same slots.
            List<int> prnUsed = new List<int>();

            /*************  1 判断卫星数是否足够  ****************/
            for (i = 0; i < prnAll.Count; i++)
            {
                prn = prnAll[i];
                // A satellite is used only with a C1 value of at least 100 and a non-NaN L1. A
                // satellite with only second-frequency data is skipped, because the solution works
                // on C1 alone.
                if (double.IsNaN(CA[prn]) || double.IsNaN(L1[prn]) || CA[prn] < 100)
                {
                    continue;
                }
                if (prn <= 35)//GPS
                {
                    if (UsedSystem[0] == 0) continue;
                    // Unlike in UpdateDetailInfo, the transmit time is taken once as epoch minus
                    // C1/c, with no iteration on the satellite clock.
                    double CA_UTCTime = CA[prn] / Constant.GPS_LIGHT;
                    bool flag = false;
                    Position.SpatialPosition SatPos;
                    double SatClk;
                    if (OrbitType == 0)
                    {
                        flag = Satellite.GetPositionBRDC(EpochTime - CA_UTCTime, prn, out SatPos, out SatClk);
                    }
                    else
                    {
                        flag = PreciseSatellite.GetPrecisePositionAndClk(EpochTime - CA_UTCTime, prn, out SatPos, out SatClk);
                    }
                    if (flag == false) continue;
                    //用于求SatVel
                    double dTemp = 0.01;
                    Position.SpatialPosition SatPosTemp = new Position.SpatialPosition();
                    double SatClkTemp;
                    if (OrbitType == 0)
                    {
                        flag = Satellite.GetPositionBRDC(EpochTime - CA_UTCTime - dTemp, prn, out SatPosTemp, out SatClkTemp);
                    }
                    else
                    {
                        flag = PreciseSatellite.GetPrecisePositionAndClk(EpochTime - CA_UTCTime - dTemp, prn, out SatPosTemp, out SatClkTemp);
                    }
                    if (flag == false) continue;
                    Vx[prn] = (SatPos.x - SatPosTemp.x) / dTemp;
                    Vy[prn] = (SatPos.y - SatPosTemp.y) / dTemp;
                    Vz[prn] = (SatPos.z - SatPosTemp.z) / dTemp;
                    // The stored position is neither rotated nor refined; step 2 applies the
                    // rotation afresh in every pass, from the current receiver estimate.
                    SatePos[prn] = SatPos.Clone();
                    SateClk[prn] = SatClk;
                    prnUsed.Add(prn);
                    nGPS++;
                }
                else if (prn > 35 && prn < 67)//GLONASS
                {
                    if (UsedSystem[1] == 0) continue;
                    double CA_UTCTime = CA[prn] / Constant.GPS_LIGHT;
                    bool flag;
                    if (OrbitType == 0)
                    {
                        // GLONASS uses the same single-pass lookup and similarity transform as in
                        // UpdateDetailInfo, but without the rotation, which step 2 applies later.
                        flag = GloSatellite.GetGloSatPosInPZ90(prn - 35, EpochTime - CA_UTCTime,
                                    out Position.SpatialPosition SatPos, out double SatClk, out short channel);
                        if (flag == false) continue;
                        //用于求SatVel
                        double dTemp = 0.01;
                        flag = GloSatellite.GetGloSatPosInPZ90(prn - 35, EpochTime - CA_UTCTime - dTemp,
                                    out Position.SpatialPosition SatPosTemp, out double SatClkTemp, out short channelTemp);
                        if (flag == false) continue;
                        Vx[prn] = (SatPos.x - SatPosTemp.x) / dTemp;
                        Vy[prn] = (SatPos.y - SatPosTemp.y) / dTemp;
                        Vz[prn] = (SatPos.z - SatPosTemp.z) / dTemp;
                        Position.SpatialPosition PosPZ90 = new Position.SpatialPosition();
                        PosPZ90.x = -0.47 + 1.000000022 * (SatPos.x - 1.728E-6 * SatPos.y - 0.005E-6 * SatPos.z);
                        PosPZ90.y = -0.51 + 1.000000022 * (1.728E-6 * SatPos.x + SatPos.y - 0.012E-6 * SatPos.z);
                        PosPZ90.z = -2.00 + 1.000000022 * (0.005E-6 * SatPos.x + 0.012E-6 * SatPos.y + SatPos.z);
                        SatePos[prn] = PosPZ90;
                        SateClk[prn] = SatClk;
                        prnUsed.Add(prn);
                        nGlonass++;
                    }
                    else if (OrbitType == 1)
                    {
                        continue;
                    }
                    continue;

                }
                else if (prn > 67)//COMPASS
                {

                    if (UsedSystem[2] == 0) continue;
                    double CA_UTCTime = CA[prn] / Constant.GPS_LIGHT;
                    bool flag;
                    Position.SpatialPosition SatPos;
                    double SatClk;
                    if (OrbitType == 0)
                    {
                        flag = CmpSatellite.GetPositionBRDC(EpochTime - CA_UTCTime, prn - 67, out SatPos, out SatClk);

                    }
                    else
                    {
                        //精密星历目前暂不支持。
                        continue;
                    }
                    if (flag == false) continue;
                    //用于求SatVel
                    double dTemp = 0.01;
                    Position.SpatialPosition SatPosTemp = new Position.SpatialPosition();
                    double SatClkTemp;
                    if (OrbitType == 0)
                    {
                        flag = CmpSatellite.GetPositionBRDC(EpochTime - CA_UTCTime - dTemp, prn - 67, out SatPosTemp, out SatClkTemp);
                    }
                    else
                    {
                        continue;
                    }
                    if (flag == false) continue;
                    Vx[prn] = (SatPos.x - SatPosTemp.x) / dTemp;
                    Vy[prn] = (SatPos.y - SatPosTemp.y) / dTemp;
                    Vz[prn] = (SatPos.z - SatPosTemp.z) / dTemp;
                    SatePos[prn] = SatPos.Clone();
                    SateClk[prn] = SatClk;
                    prnUsed.Add(prn);
                    nCompass++;
                }
            }

            /***************  2 迭代定位  ********************/

            siglePosResult = new EpochPosResult();
            // Step 2 works on a copy, so removing outliers from prnUsedTemp leaves prnUsed intact.
            // prnUsedTemp stays in ascending order, which the BinarySearch below relies on.
            List<int> prnUsedTemp = new List<int>(prnUsed);//主要的是值类型
            int numSV = prnUsedTemp.Count;
            //默认初值
            Position.SpatialPosition recPos = new Position.SpatialPosition(100, 100, 100);
            double RMSE = 10;
            double RMSE_Old = 10;
            Algorithm.Matrix QR = new Algorithm.Matrix(3, 3);
            double PDOP = 0.0;
            double H = 1.0;
            // P starts as an identity weight matrix with one row per satellite, and it is
            // downweighted or shrunk as outliers are found.
            Algorithm.Matrix P = new Algorithm.Matrix(numSV, numSV);
            for (int iii = 0; iii < numSV; iii++)
            {
                P[iii, iii] = 1.0;
            }
            Algorithm.Matrix X = new Algorithm.Matrix();
            double[] clk = new double[3];  //GPS,GLONASS,COMPASS
            Algorithm.Matrix COV_X = new Algorithm.Matrix(4, 4);  //x,y,z
            int clkSel = 0;
            // At most 10 passes linearise the pseudorange equations around recPos, solve for
            // corrections and add them. The loop stops early once the position correction drops
            // below 0.01.
            for (int loopling = 0; loopling < 10; loopling++)
            {
                // The unknowns are x, y, z plus one clock per system present, so each clock's
                // column depends on which systems exist. For example, with GPS and COMPASS only,
                // n_parameter is 5, col_1 is 3, col_3 is 4 and col_2 stays 0.
                int n_parameter = 3;
                int col_1 = 0, col_2 = 0, col_3 = 0;
                int enum1 = 0, enum2 = 0, enum3 = 0;           //记录使用了的卫星系统的SV数量
                if (nGPS > 0)
                {
                    n_parameter++;
                    col_1 = n_parameter - 1;
                }
                if (nGlonass > 0)
                {
                    n_parameter++;
                    col_2 = n_parameter - 1;
                }
                if (nCompass > 0)
                {
                    n_parameter++;
                    col_3 = n_parameter - 1;
                }
                COV_X = new Algorithm.Matrix(n_parameter, n_parameter);
                // At least one more satellite than unknowns is needed so the degrees of freedom in
                // RMSE are positive; 5 unknowns need 6 satellites. Outlier removal lowers numSV,
                // so this check can fail on a later pass.
                if (numSV < n_parameter + 1)
                {
                    return false;
                }
                Algorithm.Matrix H_ = new Algorithm.Matrix(numSV, n_parameter);  //设计矩阵
                Algorithm.Matrix l = new Algorithm.Matrix(numSV, 1);
                for (i = 0; i < numSV; i++)
                {
                    prn = prnUsedTemp[i];//必须在循环内部赋值，因为删除之后prnUsedTemp[i]不再对应prn=i的卫星了
                    Position.SpatialPosition satpos = new Position.SpatialPosition(SatePos[prn]);
                    /*----接收机无旋转改正值地心旋转改正-----*/
                    double dTemp = 0.0;
                    // The satellite position is rotated about the z axis by OMGE × the travel time
                    // from the current receiver estimate, and the range is then recomputed from
                    // the rotated position.
                    dTemp = Position.SpatialPosition.Distance(recPos, satpos) / Constant.GPS_LIGHT;
                    double temp_x = satpos.x;
                    satpos.x = Math.Cos(Constant.OMGE * dTemp) * satpos.x + Math.Sin(Constant.OMGE * dTemp) * satpos.y;
                    satpos.y = -1.0 * Math.Sin(Constant.OMGE * dTemp) * temp_x + Math.Cos(Constant.OMGE * dTemp) * satpos.y;
                    /*----得到卫星与测站间的站心距离-----*/

                    double dTemp1 = Position.SpatialPosition.Distance(recPos, satpos);
                    Position.PlanePosition ZxdpPos = satpos.ConvertToZxdp(recPos);

                    //高度角
                    double ele = 0.0;
                    if ((ZxdpPos.n * ZxdpPos.n + ZxdpPos.e * ZxdpPos.e) != 0)
                    {
                        ele = Math.Atan(ZxdpPos.u / Math.Sqrt(ZxdpPos.n * ZxdpPos.n + ZxdpPos.e * ZxdpPos.e));
                    }
                    else
                    {
                        ele = Constant.PI / 2.0;  //覆盖问题
                    }

                    if (ele < 0) ele = 0;   //暂时统一为0  

                    //方位角
                    double azi = 0.0;
                    azi = Constant.GetAziRad(ZxdpPos.n, ZxdpPos.e);
                    //相对论改正d_Rel
                    double d_Rel = 2.0 / Constant.GPS_LIGHT * (Vx[prn] * satpos.x + Vy[prn] * satpos.y + Vz[prn] * satpos.z);
                    //对流层改正
                    double t_corr = TropAndIon.TropDelay.GetTropDelay(this.Troptype, recPos, ele);
                    //电离层造成的影响
                    double GPS_L1_ion;
                    GPS_L1_ion = TropAndIon.IonDelay.GetIon(recPos,
                        EpochTime.Second,
                        ele,
                        azi);
                    /*-------组装误差方程组-------*/
                    H_[i, 0] = (satpos.x - recPos.x) / dTemp1;
                    // Each row holds the unit vector from receiver to satellite, plus -1 in the
                    // system's clock column. This matches l, which is computed range minus C1:
                    // moving the receiver by dx toward the satellite shortens the range by u·dx.
                    H_[i, 1] = (satpos.y - recPos.y) / dTemp1;
                    H_[i, 2] = (satpos.z - recPos.z) / dTemp1;
                    double clk_temp = 0.0;

                    if (prn < 35)//GPS
                    {
                        // Each satellite puts -1 in its own system's clock column and counts
                        // toward enum1, enum2 or enum3. clk_temp picks up that system's current
                        // clock estimate so l is formed against it.
                        H_[i, col_1] = -1;
                        enum1++;
                        clk_temp = clk[0];
                    }
                    else if (prn > 35 && prn < 67)//GLONASS
                    {
                        H_[i, col_2] = -1;
                        enum2++;
                        clk_temp = clk[1];
                    }
                    else if (prn > 67)//COMPASS
                    {
                        H_[i, col_3] = -1;
                        enum3++;
                        clk_temp = clk[2];
                    }
                    // l is the computed range minus C1, minus satellite clock × c, plus
                    // troposphere, ionosphere and d_Rel (2/c times velocity·position), minus
                    // antenna height along the line of sight, plus the receiver clock estimate.
                    // All terms are in metres, because C1 divided by the speed of light gives
                    // seconds.
                    l[i, 0] = dTemp1
                        - CA[prn]
                        - Constant.GPS_LIGHT * SateClk[prn]
                        + t_corr
                        + GPS_L1_ion
                        + d_Rel
                        - trueAntiHeight * Math.Sin(ele)
                        + clk_temp;
                }

                try
                {
                    // If outlier removal has emptied a system that still has a clock column, the
                    // counts are reset to the survivors and the pass restarts without solving. The
                    // next pass then drops that column, and recPos is not moved on such a pass.
                    if ((nGPS > 0 && enum1 == 0) || (nGlonass > 0 && enum2 == 0) || (nCompass > 0 && enum3 == 0))
                    {
                        nGPS = enum1;
                        nGlonass = enum2;
                        nCompass = enum3;
                        continue;
                    }
                    // This is weighted least squares: COV_X = (HᵀPH)⁻¹ and X = COV_X HᵀPl. Any
                    // exception thrown while solving makes the method return false.
                    COV_X = (H_.Transpose() * P * H_).InvertGaussJordan();
                    X = COV_X * (H_.Transpose() * P * l);
                    Algorithm.Matrix Vv = l - H_ * X;
                    // RMSE is sqrt(vᵀPv / (numSV − n_parameter)); for example, vᵀPv = 20 with 6
                    // satellites and 5 unknowns gives sqrt(20) ≈ 4.47.
                    RMSE = Math.Sqrt((Vv.Transpose() * P * Vv)[0, 0] / (numSV - n_parameter));
                    // RMSE_Old keeps its starting value of 10, so H is RMSE²/100. It exceeds 10
                    // once RMSE passes sqrt(1000) ≈ 31.6, which fails the method after the loop.
                    H = RMSE * RMSE / (RMSE_Old * RMSE_Old);
                    // Qv is the residual covariance, (P⁻¹ − H COV_X Hᵀ) scaled by RMSE², and its
                    // diagonal standardises each residual below.
                    Algorithm.Matrix Qv = (P.InvertGaussJordan() - H_ * COV_X * H_.Transpose()) * RMSE * RMSE;
                    //自适应抗差
                    List<int> prnRemove = new List<int>();  //临时保存需要删除的prn
                    for (i = 0; i < numSV; i++)
                    {
                        // Each residual, divided by its own standard deviation, goes to
                        // Constant.CalPxishu_Yang. The returned factor multiplies that satellite's
                        // weight, and a factor of exactly 0 marks it for removal instead.
                        double W_v = Vv[i, 0] / Math.Sqrt(Qv[i, i]);  //第i个卫星的单位权方差
                        double pxishu = Constant.CalPxishu_Yang(W_v, 2.5, 3.0);
                        if (pxishu == 0.0)  //如果权值为0，将该观测值剔除
                        {
                            prnRemove.Add(prnUsedTemp[i]);//暂存需要删除的prn
                            continue;
                        }
                        P[i, i] = P[i, i] * pxishu;  //按抗差权因子降权
                    }
                    //在迭代的过程中剔除该卫星，从而重新定位
                    for (i = 0; i < prnRemove.Count; i++)
                    {
                        // prnUsedTemp is ascending, so BinarySearch finds the index. Each search
                        // runs on the already shortened list, so earlier removals cannot leave a
                        // stale index.
                        j = prnUsedTemp.BinarySearch(prnRemove[i]);
                        if (j < 0) continue;
                        prnUsedTemp.RemoveAt(j);
                        numSV--;
                        // P must lose the same index so its diagonal stays aligned with
                        // prnUsedTemp for the next pass.
                        P = P.Submatrix(j, j);  //在迭代的过程中剔除该卫星
                    }
                }
                catch (Exception)
                {
                    return false;
                }
                // This pass's correction is applied even when satellites were just marked for
                // removal; they are left out only from the next pass on.
                recPos.x = recPos.x + X[0, 0];
                recPos.y = recPos.y + X[1, 0];
                recPos.z = recPos.z + X[2, 0];
                // X rows 3 onward hold clock corrections in column order. For example, with
                // GLONASS and COMPASS only, X[3] goes to clk[1], X[4] goes to clk[2] and clkSel
                // becomes 1; with neither GPS nor GLONASS, column 3 is taken as COMPASS.
                if (col_1 > 0)
                {
                    clk[0] = clk[0] + X[3, 0];
                    clkSel = 0;
                    if (col_2 > 0)
                    {
                        clk[1] = clk[1] + X[4, 0];
                        if (col_3 > 0) clk[2] = clk[2] + X[5, 0];

                    }
                    else
                    {
                        if (col_3 > 0) clk[2] = clk[2] + X[4, 0];

                    }
                }
                else
                {
                    if (col_2 > 0)
                    {
                        clkSel = 1;
                        clk[1] = clk[1] + X[3, 0];
                        if (col_3 > 0) clk[2] = clk[2] + X[4, 0];

                    }
                    else
                    {
                        clkSel = 2;
                        clk[2] = clk[2] + X[3, 0];

                    }
                }
                
                double distance = Math.Sqrt(X[0, 0] * X[0, 0] + X[1, 0] * X[1, 0] + X[2, 0] * X[2, 0]);
                if (distance < 0.01)
                {
                    break;
                }
            }
            // H from the last solved pass decides failure, so an RMSE above about 31.6 rejects the
            // whole solution even after convergence.
            if (H > 10)
            {
                return false;
            }
            // PDOP is the square root of the trace of the position block of the unscaled COV_X;
            // for example, diagonals 1.2, 0.9 and 2.0 give sqrt(4.1) ≈ 2.02.
            PDOP = Math.Sqrt(COV_X[0, 0] + COV_X[1, 1] + COV_X[2, 2]);
            //散差阵
            Algorithm.Matrix covM = COV_X * (RMSE * RMSE);
            // QR is the 3×3 position covariance, COV_X scaled by RMSE². It is rotated into local
            // horizontal and height components using a matrix built from the geodetic position.
            for (i = 0; i < 3; i++)
            {
                for (j = 0; j < 3; j++)
                {
                    QR[i, j] = covM[i, j];
                }
            }
            siglePosResult.usedNum = (ushort)prnUsedTemp.Count;
            Position.GeoPosition recPosGeo = recPos.ConvertToGeoPosition();
            Algorithm.Matrix Mxyz2rel = Position.PositionTransform.GetXYZToxyHDiffMatrix(recPosGeo);
            Algorithm.Matrix Cov_station_END = Mxyz2rel * QR * Mxyz2rel.Transpose();
            siglePosResult.b = (float)recPosGeo.b;
            siglePosResult.l = (float)recPosGeo.l;
            siglePosResult.h = (float)recPosGeo.h;

            siglePosResult.PDOP = (float)PDOP;
            // The reported clock is the estimate chosen by clkSel, in metres. StdClk comes from
            // row 3, the first clock column, which is that same clock.
            siglePosResult.clk = (float)clk[clkSel];
            siglePosResult.Stdx = (float)Math.Sqrt(Cov_station_END[0, 0]);
            siglePosResult.Stdy = (float)Math.Sqrt(Cov_station_END[1, 1]);
            siglePosResult.Stdh = (float)Math.Sqrt(Cov_station_END[2, 2]);
            siglePosResult.StdClk = (float)Math.Sqrt(covM[3, 3]);

            siglePosResult.StdX = (float)Math.Sqrt(QR[0, 0]);
            siglePosResult.StdY = (float)Math.Sqrt(QR[1, 1]);
            siglePosResult.StdZ = (float)Math.Sqrt(QR[2, 2]);

            return true;
        }


    }
}
