/*
 * Holds one set of 24-slot cooling load profiles (total, sensible, latent and humidity) plus
 * scalar heating values, and provides array helpers and arithmetic to combine them. Increase and
 * Decrease add or subtract another Result slot by slot into this object's own arrays, and the +
 * and - operators apply them to a fresh Result. HeatingLoad is derived on read from the sensible
 * and latent heating values. The peak fields are exposed read-only and are assigned only by
 * derived code, such as RoomLoadResult.Attach for the peak time.
 */
using System;

namespace WelviVio.HCLoad.XmlData
{
    public class Result
    {
        /// <summary>
        /// Every profile array the constructor and Sum or Subtract create has this length, indices
        /// 0 to 23.
        /// </summary>
        public const int nTimeCount = 24;

        protected Double[] m_arrZLFHAll;
        protected Double[] m_arrZLFhXr;
        protected Double[] m_arrZLFhQr;
        protected Double[] m_arrZSFh;
        protected Double m_dDJRFHXr;
        protected Double m_dDJRFHQr;
        protected Double m_dDJSFH;

        /// <summary>
        /// Result never assigns these three, so they read 0 in a plain Result.
        /// </summary>
        protected Double m_dXJLFHMaxAll;
        protected Double m_dXJMaxSFH;
        protected Int32 m_nMaxTime;

        public double[] CoolingLoad
        {
            get { return this.m_arrZLFHAll; }
        }

        public double[] CoolingSensibleLoad
        {
            get { return this.m_arrZLFhXr; }
        }

        public double[] CoolingLatentLoad
        {
            get { return this.m_arrZLFhQr; }
        }

        public double[] CoolingHumidityLoad
        {
            get { return this.m_arrZSFh; }
        }

        public double HeatingLoad
        {
            // The humidity value is not part of this sum; e.g. sensible 300 and latent 50 give
            // 350.
            get { return this.HeatingSensibleLoad + this.HeatingLatentLoad; }
        }

        public double HeatingSensibleLoad
        {
            get { return this.m_dDJRFHXr; }
            set { m_dDJRFHXr = value; }
        }

        public double HeatingLatentLoad
        {
            get { return this.m_dDJRFHQr; }
            set { m_dDJRFHQr = value; }
        }

        public double HeatingHumidityLoad
        {
            get { return this.m_dDJSFH; }
            set { m_dDJSFH = value; }
        }

        public double XJLFHMaxAll
        {
            get { return this.m_dXJLFHMaxAll; }
        }

        public double XJMaxSFH
        {
            get { return this.m_dXJMaxSFH; }
        }

        public int MaxValueTime
        {
            get { return this.m_nMaxTime; }
        }

        public Result()
        {
            this.m_arrZLFHAll = new double[Result.nTimeCount];
            this.m_arrZLFhQr = new double[Result.nTimeCount];
            this.m_arrZLFhXr = new double[Result.nTimeCount];
            this.m_arrZSFh = new double[Result.nTimeCount];
            this.m_dDJRFHXr = 0;
            this.m_dDJRFHQr = 0;
            this.m_dDJSFH = 0;
        }

        #region utils
        /// <summary>
        /// The result is always nTimeCount long; only indices present in both inputs are filled, so
        /// with 24- and 12-element inputs, indices 12 to 23 stay 0.
        /// </summary>
        public static double[] Sum(double[] ary1, double[] ary2)
        {
            double[] result = new double[Result.nTimeCount];
            for (int i = 0; i < ary1.Length && i < ary2.Length; ++i)
            {
                result[i] = ary1[i] + ary2[i];
            }
            return result;
        }

        public static double[] Subtract(double[] ary1, double[] ary2)
        {
            double[] result = new double[Result.nTimeCount];
            for (int i = 0; i < ary1.Length && i < ary2.Length; ++i)
            {
                result[i] = ary1[i] - ary2[i];
            }
            return result;
        }

        public static double GetMaxValue(double[] aryDoubles)
        {
            // An empty array throws here on index 0.
            double result= aryDoubles[0];
            foreach (double d in aryDoubles)
            {
                if (d > result)
                    result = d;
            }
            return result;
        }

        /// <summary>
        /// 设定得到最大值的时间索引
        /// </summary>
        /// <param name="aryDoubles"></param>
        /// <returns></returns>
        public static int GetMaxValueIndex(double[] aryDoubles)
        {
            // Strict > keeps the earliest index on ties: {3, 7, 7, 2} gives 1; an empty array
            // gives 0.
            int iMaxIndex = 0;
            for (int i = 1; i < aryDoubles.Length; i++)
            {
                if (aryDoubles[i] > aryDoubles[iMaxIndex])
                {
                    iMaxIndex = i;
                }
            }
            return iMaxIndex;
        }

        /// <summary> 增加一个值 </summary>
        public static bool Append(ref double[] aryResult, double[] aryToAppend)
        {
            // Changes the caller's array in place up to the shorter length and always returns
            // true.
            for (int i = 0; i < aryResult.Length && i < aryToAppend.Length; ++i)
                aryResult[i] += aryToAppend[i];            
            return true;
        }

        /// <summary> 减少一个值 </summary>
        public static bool Reduce(ref double[] aryResult, double[] aryToReduce)
        {
            for (int i = 0; i < aryResult.Length && i < aryToReduce.Length; ++i)
                aryResult[i] -= aryToReduce[i];
            return true;
        }

        /// <summary> 除法 </summary>
        public static double[] Devide(double[] ary, double d)
        {
            double[] result = new double[ary.Length];
            // Division by zero follows IEEE rules, giving infinities or NaN rather than an
            // exception.
            for (int i = 0; i < ary.Length; ++i)
                result[i] = ary[i] / d;
            return result;
        }
        #endregion

        public Result Increase(Result data)
        {
            // A null argument leaves this Result unchanged; the method returns this so calls can
            // be chained.
            if (data != null)
            {
                // Sums go into whatever arrays this object currently holds, so any other holder of
                // those same array references sees the change too.
                Append(ref m_arrZLFHAll, data.CoolingLoad);
                Append(ref m_arrZLFhQr, data.CoolingLatentLoad);
                Append(ref m_arrZLFhXr, data.CoolingSensibleLoad);
                Append(ref m_arrZSFh, data.CoolingHumidityLoad);
                m_dDJRFHXr += data.HeatingSensibleLoad;
                m_dDJRFHQr += data.HeatingLatentLoad;
                m_dDJSFH += data.HeatingHumidityLoad;
            }
            return this;
        }

        public Result Decrease(Result data)
        {
            if (data != null)
            {
                Reduce(ref m_arrZLFHAll, data.CoolingLoad);
                Reduce(ref m_arrZLFhQr, data.CoolingLatentLoad);
                Reduce(ref m_arrZLFhXr, data.CoolingSensibleLoad);
                Reduce(ref m_arrZSFh, data.CoolingHumidityLoad);
                // Heating values are subtracted as plain numbers, so results may go negative.
                m_dDJRFHXr -= data.HeatingSensibleLoad;
                m_dDJRFHQr -= data.HeatingLatentLoad;
                m_dDJSFH -= data.HeatingHumidityLoad;
            }
            return this;
        }

        // Overloading operator "-"
        public static Result operator -(Result data1, Result data2)
        {
            // A null operand counts as zero, and the result is always a plain Result whose peak
            // fields are 0.
            Result result = new Result();
            // The difference is built in the new Result's own arrays, so a - b leaves a unchanged.
            result.Increase(data1);
            result.Decrease(data2);
            return result;
        }

        // Overloading operator "+"
        public static Result operator +(Result data1, Result data2)
        {
            Result result = new Result();
            // As with subtraction, the sum is built in the new Result, so a + b leaves a unchanged.
            result.Increase(data1);
            result.Increase(data2);
            return result;
        }
    }
}
