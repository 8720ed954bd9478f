/*
 * Holds the constants and formulas for moist-air properties, with pressures in hPa: PSY_PO is
 * 1013.25, and the volume formulas multiply po by 100 to work in Pa. Vpre gives the saturation
 * vapour pressure, and most other functions build on it. Abs_p and Vp_xi convert between vapour
 * pressure and absolute humidity. Dew_t, Dew_prh and Wb_dbxi invert Vpre or the wet-bulb formulas
 * by a stepped bracket followed by secant refinement. The enthalpy functions first call
 * SetUnitChange, which writes the static m_convert that every instance shares.
 */
using System;

namespace Psycal
{
	/// <summary>
	/// PsycalFunction のクラスの概要説明です.
	/// </summary>
	public class PsycalFunction
	{
		public double PSY_ABSTEMP =   273.15;      /*  絶対温度－摂氏換算 */
		public double PSY_MOL     =  8314.472;     /*  気体定数  */
		public double PSY_MAMOL   =    28.9645;     /*  乾き空気の平均分子量  */
		public double PSY_MVMOL   = 18.01528;     /*  水蒸気の分子量  */
		public double PSY_CPA     =     1.006;     /*  乾き空気の定圧比熱  */
		public double PSY_CPA_CAL	=	  0.2404174;
		public double PSY_CPV     =     1.805;     /*  水蒸気の定圧比熱  */
		public double PSY_LWO     =  2501.0;       /*  0℃の水の蒸発潜熱 */
		public double PSY_CW      =     4.1855;    /* 液体水の比熱、水-顕熱に使用 */
		public double PSY_CALORIE =	    0.2388886; /* WATTからCALORIEへの単位換算値 */
		public double PSY_WATT    =	    0.277777275; /* CALORIEからWATTへの単位換算値 */
		public double PSY_DN      =     1.20479;   /* PO=101325[Pa]、20℃の時の乾き空気密度 */
		public double PSY_ERROR   =   999.0  ;    /* ERROR値  */
		public double PSY_PO    =   1013.25;    /* 標準大気圧  */

		/// <summary>
		/// Static, so the latest SetUnitChange call from any instance sets the factor that every
		/// enthalpy function uses.
		/// </summary>
		public static double m_convert;


		public  PsycalFunction()
		{
		}

		//=====================================================
		// GET関数
		//=====================================================

		public  double Get_PO()
		{
			return PSY_PO;

		}


		//=====================================================
		// 計算関数
		//=====================================================

		public double Vpre(double db)
		{

			/* 乾球温度より飽和水蒸気圧算定 */
			
			double dt, v0, v1, v2, v3, v4, v5;

			/* 0℃以上は蒸気圧算定式、0℃以下は氷結点蒸気圧算定式を使用 */
			if(db > 0)
			{
				// Exactly 0 °C takes the ice branch because the test is db > 0. Each branch works
				// in kelvin and divides its result in Pa by 100 to return hPa; at 20 °C the result
				// is about 23.4.
				dt = PSY_ABSTEMP + db;
				v0 = 5800.2206 / dt;
				v1 = 1.3914993;
				v2 = 0.048640239 * dt;
				v3 = 4.1764768E-5 * Math.Pow(dt, 2);
				v4 = 1.4452093E-8 * Math.Pow(dt, 3);
				v5 = 6.5459673 * Math.Log(dt);

				return Math.Exp(-v0 + v1 - v2 + v3 - v4 + v5) / 100;
			}
			else{
				
				dt = PSY_ABSTEMP + db;
				v0 = 5674.5359 / dt;
				v1 = 6.3925247;
				v2 = 9.677843E-3 * dt;
				v3 = 6.2215701E-7 * Math.Pow(dt, 2);
				v4 = 2.0747825E-9 * Math.Pow(dt, 3);
				v5 = 9.484024E-13 * Math.Pow(dt, 4);
				double		dv = 4.1635019 * Math.Log(dt);

				return Math.Exp(-v0 + v1 - v2 + v3 + v4 - v5 + dv) / 100;
			}
		}

		/// <summary>
		/// PSY_MVMOL/PSY_MAMOL is about 0.622. Example: pr 23.39 at po 1013.25 gives 0.622 × 23.39
		/// / 989.86 ≈ 0.0147 kg per kg of dry air. A negative result, as when pr exceeds po,
		/// returns PSY_ERROR.
		/// </summary>
		public double Abs_p(double pr, double po)
		{
			double		xi;

			/* 絶対湿度算定 */
			xi = (PSY_MVMOL / PSY_MAMOL) * pr / (po - pr);

			if(xi < 0)
			{return PSY_ERROR;}
			
			return xi;
		}

		/// <summary>
		/// Inverse of Abs_p: xi 0.0147 at 1013.25 gives about 23.39 back.
		/// </summary>
		public double Vp_xi(double xi, double po)
		{
			double		pr;

			/* 絶対湿度より水蒸気分圧算定 */
			pr = (po * xi) / ((PSY_MVMOL / PSY_MAMOL) + xi);

			if(pr < 0)
			{			return		PSY_ERROR;
			}  
			return pr;
		}

		/// <summary>
		/// Returns a percentage; a ratio above 1 or below 0 returns PSY_ERROR instead.
		/// </summary>
		public double Hum_db(double db, double pr)
		{
			double		ps, rh;
		
			/* 相対湿度算定 */
			ps = Vpre(db);
			rh = pr / ps;

			if(rh > 1 || rh < 0)
			{return PSY_ERROR;}

			return rh * 100;
		}

		/// <summary>
		/// The product is checked against the fixed PSY_PO, not against any caller pressure.
		/// </summary>
		public double Vp_dbrh(double db, double rh)
		{
			double		vp = 0, chk;


			chk = rh / 100;
			
			/* 乾球温度、相対湿度より水蒸気分圧算定 */
			vp = Vpre(db);

			if((chk * vp) < 0 || (chk * vp) > PSY_PO)
			{return PSY_ERROR;}

			return chk * vp;
		}

		/// <summary>
		/// A pr below Vpre(-100) is rejected unless pr is 0. The first loop climbs from -100 in 10
		/// K steps until Vpre passes pr. The second loop takes a secant step, then narrows the
		/// window around the estimate by the factor k2 (±1, then ±0.1, and so on). It stops when
		/// Vpre differs by less than 1e-12 across the window. Example: pr 17 is bracketed by 10 and
		/// 20 and converges near 15.
		/// </summary>
		public double Dew_t(double pr)
		{
			double		t0, vp, sonzai, sa;
			double		stvl, t2 = 0;

			double		tmin = -100;
			double		k1   = 10;
			double		k2   = 10;
	
			double		ta = tmin;
	
			sonzai = Vpre(ta);
			if(pr != 0 && pr < sonzai)
			{return		PSY_ERROR;}
			
			while(true)
			{
				t0 = ta + k1;
				
				if(Vpre(t0) > pr){break;}
				
				ta = t0;
			}
			
			while(true)
			{
				stvl = Vpre(ta);
				sa = Vpre(t0);
	
				vp = sa - stvl;
				
				if(Math.Abs(vp) < Math.Pow(10, -12)) {break;}

				t2 = t0 - (sa - pr) / vp * (t0 - ta);

				k1 = k1 / k2;
	
				ta = t2 - k1;
	
				t0 = t2 + k1;
			}
			return t2;
		}

		/// <summary>
		/// Same search as Dew_t, but the target is rh percent of saturation; with rh 100 it matches
		/// Dew_t.
		/// </summary>
		public double Dew_prh(double pr, double rh)
		{
			double		t0, vp, sonzai;
			double		p0, p1;
			double		vp_db, vp_t0;
			double		t2 = 0;

			double		tmin = -100;
			double		k1   = 10;
			double		k2   = 10;
	
			double		ta = tmin;
	
			sonzai = Vpre(ta); 
			if(pr != 0 && pr < sonzai)
			{return		PSY_ERROR;}
			
			while(true)
			{
				t0 = ta + k1;
				
				sonzai = Vpre(t0);
				
				if(sonzai * rh / 100 > pr) {break;}
				
				ta = t0;
			}
	
			while(true)
			{
				vp_db	= Vpre(ta);
				vp_t0	= Vpre(t0);

				p0		= vp_db * rh / 100;
				p1		= vp_t0 * rh / 100;
	
				vp = p1 - p0;
				
				if(Math.Abs(vp) < Math.Pow(10, -12)) {break;}
				
				t2 = t0 - (p1 - pr) / vp * (t0 - ta);
				k1 = k1 / k2;
	
				ta = t2 - k1;
	
				t0 = t2 + k1;
			}
			return t2;
	
		}

		/// <summary>
		/// Weighs the saturation humidity at wb against the sensible heat PSY_CPA·(db−wb); hosei is
		/// about −2.38.
		/// </summary>
		public double Ab_dww(double db, double wb, double po)
		{

			double hosei = PSY_CPV - PSY_CW;
			double pv = Abs_p (Vpre(wb),po);

			return ( (PSY_LWO + hosei * wb) * pv - PSY_CPA * (db - wb)) /
					(PSY_LWO + PSY_CPV * db    - PSY_CW * wb);
		}

		/// <summary>
		/// Ice-bulb counterpart: the latent term rises by about 333.7 to about 2834.7, and 2.05
		/// takes the place of PSY_CW, so cpv becomes −0.245.
		/// </summary>
		public double Ab_dwi(double db, double wb, double po)
		{

			double hosei = 2.05;
			double enthalpy = 79.7 * 4.1868;
			double cpv = PSY_CPV - hosei;
			double lwo = PSY_LWO + enthalpy;
			double pv = Abs_p (Vpre(wb),po);

			return ( ( lwo + cpv * wb) * pv - PSY_CPA * (db - wb)) /
					( lwo + PSY_CPV * db    - hosei * wb);
		}

//		*******************************
//		*     db: 乾球温度            *
//		*     xi: 絶対湿度            *
//		*     Pa: 大気圧              *
//		*******************************

		public double Db_xiwbw(double xi, double wb, double po)
		{

			double hosei = PSY_CPV - PSY_CW;
			double pv = Abs_p (Vpre(wb),po);

			return ( (PSY_CPA + hosei * pv + PSY_CW * xi ) * wb + PSY_LWO * ( pv - xi))
					/ ( PSY_CPA + PSY_CPV * xi);
		}

		/// <summary>
		/// Solves the Ab_dwi relation for db in the same way.
		/// </summary>
		public double Db_xiwbi(double xi, double wb, double po)
		{
			double hosei = 2.05;
			double enthalpy = 79.7 * 4.1868;
			double cpv = PSY_CPV - hosei;
			double lwo = PSY_LWO + enthalpy;

			double pv = Abs_p (Vpre(wb),po);

			return ( ( PSY_CPA + cpv * pv + hosei * xi ) * wb + lwo * ( pv - xi))
					/ ( PSY_CPA + PSY_CPV * xi);
		}

//		*******************************

		public double Wb_dbxi(double db, double xi, double po)
		{
			
			double		ta, t0, t2 = 0;
			double		abx1, abx2, dabx;
			double		k1, k2;
			double		tmin;
	
			double		sonzai;
	
			k1 = 10;   
			k2 = 10;   /* k2<=0 を入力することは出来ません。 */
			
			/* 制限値の設定 */
			tmin = db - 50;
			// The search floor is 50 K below db; an xi below the saturation humidity there, or a
			// db of 100 or more, returns PSY_ERROR.
			ta = tmin;
	
			sonzai = Vpre(ta);
			
			sonzai = Abs_p (sonzai,po);
			
			if(xi != 0 && xi < sonzai)
			{return		PSY_ERROR;}
			
			if(db >= 100)
			{return		PSY_ERROR;}
			

			// Raises t0 by 10 until the wet-wick humidity exceeds xi; for db 20 the search starts
			// at −30 and tries −20, −10, and so on.
			while(true)
			{
				t0 = ta + k1;
				
				abx1 = Ab_dww (db, t0, po);
	
				if(abx1 > xi) break;
	
				ta = t0;
			}
			
			while(true)
			{
				// While the lower end of the bracket is at or below 0 °C, the ice formula is
				// refined, and a converged wet-bulb is returned directly. Once ta rises above 0,
				// control passes to the water formula.
				if(ta > 0)
				{break;}

				abx1 = Ab_dwi (db, ta, po);
				abx2 = Ab_dwi (db, t0, po);
	
				dabx = abx2 - abx1;
			
				if(Double.IsInfinity(dabx))
				{
					return PSY_ERROR;
				}			
	
				if(Math.Abs(dabx) < Math.Pow(10, -12))
				{return t2;}
	
				t2 = t0 - (abx2 - xi) / dabx * (t0 - ta);
	
				k1 = k1 / k2;
	
				ta = t2 - k1;
	
				t0 = t2 + k1;
			}
	
			/* ２分法による精密化(制限値の境界をまたいだ場合) */
			k1 = 10;   
			// The water refinement restarts from ta with a new 10 K window.
			t0 = ta + k1;
	
			while(true)
			{
				abx1 = Ab_dww (db, ta, po);
				abx2 = Ab_dww (db, t0, po);
	
				dabx = abx2 - abx1;
			
				if(Double.IsInfinity(dabx))
				{
					return PSY_ERROR;
				}			
	
				// This stop test is signed, so a difference of zero or below also ends the loop
				// and returns the latest t2.
				if(dabx < Math.Pow(10, -12))
				{break;}
						
				t2 = t0 - (abx2 - xi) / dabx * (t0 - ta);
	
				k1 = k1 / k2;
	
				ta = t2 - k1;
	
				t0 = t2 + k1;
			}
			
			return t2;
	
		}

		/// <summary>
		/// Gas constant 8314.472/28.9645 ≈ 287.06. Example: at 20 °C and 1013.25, 287.06 × 293.15 /
		/// 101325 ≈ 0.8305 m³/kg, whose inverse ≈ 1.204 is close to PSY_DN.
		/// </summary>
		public double DryAir_Svol(double db, double po)
		{
			/* 乾球温度から乾き空気の比容積を算定 */
			double ai= PSY_MOL / PSY_MAMOL;
			double t = PSY_ABSTEMP + db;
	
			return (ai * t) / (po * 100 );
		}

		/// <summary>
		/// Adds the vapour gas constant weighted by xi, giving the volume per kg of dry air.
		/// </summary>
		public double Svol(double db, double xi, double po)
		{
			/* 乾球温度より湿り空気の比容積を算定 */
			double ai= PSY_MOL / PSY_MAMOL;
			double aw= PSY_MOL / PSY_MVMOL;
			double t = PSY_ABSTEMP + db;
	
			return ( ai + aw * xi ) * t / (po * 100);
		}

		/// <summary>
		/// Inverse of Svol for db; Ab_vdb below solves the same relation for xi.
		/// </summary>
		public double Db_vxi(double vl, double xi, double po)
		{
			/* 比容積と絶対湿度より乾球温度を算定 */
			double	ai= PSY_MOL / PSY_MAMOL;
			double	aw= PSY_MOL / PSY_MVMOL;

			return vl / (ai + aw * xi) * po * 100 - PSY_ABSTEMP;
		}

		public double Ab_vdb(double vl, double db, double po)
		{
			/* 比容積と乾球温度より絶対湿度を算定 */
			double	ai= PSY_MOL / PSY_MAMOL;
			double	aw= PSY_MOL / PSY_MVMOL;
			double	t = PSY_ABSTEMP + db;

			return (vl / t * po * 100 - ai) / aw;
		}

		public double Steam_Entalpy(double db, int unit)
		{


			SetUnitChange(unit);

			double a = - 3E-6;
			double b = 7.2E-5;
			double c = - 3.574E-1;

			// The m_convert factor scales only PSY_LWO; the empirical 10^(a·db²+b·db+c)·db term is
			// added unscaled.
			return  PSY_LWO * m_convert + (Math.Pow(10,(a * db * db + b * db + c))) * db;
		}

		public double Entalpy(double db, double xi, int unit)
		{

			SetUnitChange(unit);

			// Example: db 20 and xi 0.0147 give 20.12 + 2537.1 × 0.0147 ≈ 57.4, multiplied by 1.0
			// for unit 2.
			return ((PSY_CPA * db + (PSY_LWO + PSY_CPV * db) * xi))* m_convert;

		}

		public double Ab_hidb(double hi, double db, int unit)
		{
			/* エンタルピーと温度から絶対湿度を算定 */

			SetUnitChange(unit);

			// Dividing hi by m_convert undoes the scaling applied in Entalpy before solving for
			// xi; Db_hixi solves the same relation for db.
			return (hi/m_convert - PSY_CPA * db) / (PSY_LWO + PSY_CPV * db);
		}

		public double Db_hixi(double hi, double xi, int unit)
		{
			/* エンタルピーと絶対湿度から乾球温度を算定 */

			SetUnitChange(unit);

			return (hi / m_convert - PSY_LWO * xi) / (PSY_CPA + PSY_CPV * xi);
		}

		public double DryAir_Spedn(double db, double po)
		{
			/* 比容積から空気密度を算定 */

			return 1.0 / DryAir_Svol (db, po);
		}

		public double Spedn(double db, double xi, double po)
		{
			/* 比容積から湿り空気密度を算定 */
	
			return 1.0 / Svol (db, xi, po);
		}

		public	   double SetUnitChange(int unit)
		{
			// Maps 0 to PSY_CALORIE, 1 to PSY_WATT and 2 to 1.0. Any other code leaves m_convert
			// as the previous call set it, which is 0 if no call has run.
			switch (unit)
			{

				case 0:
					m_convert = PSY_CALORIE;
					break;
				case 1:
					m_convert = PSY_WATT;
					break;
				case 2:
					m_convert = 1.0;
					break;

			}

			return m_convert;
		}
		public double CALWKJ(int unit)
		{
			double		Cnvrt = 0;

			// Mapping differs from SetUnitChange: 0 gives 1.0, 1 gives PSY_WATT/PSY_CALORIE, 2
			// gives 1/PSY_CALORIE and any other code gives 0. m_convert is not touched.
			switch (unit)
			{
				case 0:	/* SI単位 */
					Cnvrt = 1.0;
					break;
				case 1:	/* CGS単位 */
					Cnvrt = PSY_WATT / PSY_CALORIE;

					break;
				case 2:	/* MKSW単位 */
					Cnvrt = 1.0 / PSY_CALORIE;
					break;
			}
			
			return Cnvrt;
		}
	}
}
