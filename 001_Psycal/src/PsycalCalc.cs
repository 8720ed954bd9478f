/*
 * Validates one pair of psychrometric inputs given as strings and routes it to the matching
 * PsycalApp calculation. Cal_PsycalPoint first calls EnableCalCheck, which demands exactly two
 * non-empty fields among db, wb, rh, dp, hi and xi. It then picks a Cal_ helper by the first
 * filled field. That helper parses and range-checks both values and calls the PsycalApp method for
 * the pair, passing the pressure po. A value out of range goes through Cal_Error, which fills the
 * result with PSY_ERROR and shows a warning.
 */
using System;

using System.Windows.Forms;

namespace Psycal
{
	/// <summary>
	/// PsycalCalcのクラスの概要説明です。
	/// </summary>
	public class PsycalCalc
	{

		/// <summary>
		/// Unit code from the constructor, passed to every PsycalApp built here and never
		/// interpreted in this class.
		/// </summary>
		int m_unit;

		public PsycalCalc(int un)
		{
			m_unit = un;
		}

		~PsycalCalc()
		{
		}

		/// <summary>
		/// An empty string means the item was not entered; only a count of exactly two, such as db
		/// with rh, returns true, while one or three fields show a warning box and return false.
		/// </summary>
		public bool EnableCalCheck(strPSY cps)
		{

			int cnt = 0;

			if (cps.db != "")
				cnt++;
			if (cps.wb != "")
				cnt++;
			if (cps.rh != "")
				cnt++;
			if (cps.dp != "")
				cnt++;
			if (cps.hi != "")
				cnt++;
			if (cps.xi != "")
				cnt++;

			if (cnt == 2)
				return true;
			else
			{
				MessageBox.Show ("Input data shall be a pare of item !", "Psycal Calc エラー", 
									MessageBoxButtons.OK, 
									MessageBoxIcon.Warning);
				return false;
			}
		}


		/// <summary>
		/// The first filled field in the order db, wb, rh, dp, hi picks the helper, so an rh/xi
		/// pair goes to Cal_Rh. xi never leads, because in any valid pair another field comes
		/// before it. If the check fails, the newly constructed PSYCAL is returned unchanged.
		/// </summary>
		public PsycalApp.PSYCAL Cal_PsycalPoint (strPSY cps, double po)
		{

			PsycalApp.PSYCAL cpy = new PsycalApp.PSYCAL();

			if (EnableCalCheck (cps))
			{
				if (cps.db != "")
				{
					cpy = Cal_Db (cps, po);
				}
				else if (cps.wb != "")
				{
					cpy = Cal_Wb (cps, po);
				}
				else if (cps.rh != "")
				{
					cpy = Cal_Rh (cps, po);
				}
				else if (cps.dp != "")
				{
					cpy = Cal_Dp (cps, po);
				}
				else if (cps.hi != "")
				{
					cpy = Cal_Hi (cps, po);
				}

				return cpy;
			}

			return cpy;
		}



		/// <summary>
		/// Temperatures (db, wb, dp) must lie in -50..100, rh in 0..100, hi in -10..50 and xi in
		/// 0..0.055, with the bounds inclusive. db is parsed and checked before its partner, so a
		/// bad db is reported first.
		/// </summary>
		private PsycalApp.PSYCAL Cal_Db (strPSY cps, double po)
		{


			PsycalApp calp = new PsycalApp(m_unit);
			PsycalApp.PSYCAL cpy = new PsycalApp.PSYCAL();

			if (cps.wb != "")	// WB
			{
				double t1 = double.Parse(cps.db);
				if (t1 > 100.0 || t1 < -50.0) return cpy = Cal_Error (cpy);

				double t2 = double.Parse(cps.wb);
				if (t2 > 100.0 || t2 < -50.0) return cpy = Cal_Error (cpy);

				cpy = calp.cal_DBWB (t1, t2, po);

			}
			else if (cps.rh != "")
			{
				double t1 = double.Parse(cps.db);
				if (t1 > 100.0 || t1 < -50.0) return cpy = Cal_Error (cpy);
				
				double p1 = double.Parse(cps.rh);
				if (p1 < 0.0 || p1 > 100.0) return cpy = Cal_Error (cpy);

				cpy = calp.cal_DBRH (t1, p1, po);
			}
			else if (cps.dp != "")
			{
				double t1 = double.Parse(cps.db);
				if (t1 > 100.0 || t1 < -50.0) return cpy = Cal_Error (cpy);

				double t2 = double.Parse(cps.dp);
				if (t2 > 100.0 || t2 < -50.0) return cpy = Cal_Error (cpy);

				cpy = calp.cal_DBDP (t1, t2, po);
			}
			else if (cps.hi != "")
			{
				double t1 = double.Parse(cps.db);
				if (t1 > 100.0 || t1 < -50.0) return cpy = Cal_Error (cpy);

				double h1 = double.Parse(cps.hi);
				if (h1 > 50.0 || h1 < -10.0) return cpy = Cal_Error (cpy);

				cpy = calp.cal_DBH (t1, h1, po);
			}
			else if (cps.xi != "")
			{
				double t1 = double.Parse(cps.db);
				if (t1 > 100.0 || t1 < -50.0) return cpy = Cal_Error (cpy);

				double x1 = double.Parse(cps.xi);
				if (x1 > 0.055 || x1 < 0.0) return cpy = Cal_Error (cpy);

				cpy = calp.cal_DBX (t1, x1, po );
			}
			return cpy;
		}

		/// <summary>
		/// Same pattern with wet-bulb leading; the db/wb pair never arrives here because Cal_Db
		/// takes it first.
		/// </summary>
		private PsycalApp.PSYCAL Cal_Wb (strPSY cps, double po)
		{

			PsycalApp calp = new PsycalApp(m_unit);
			PsycalApp.PSYCAL cpy = new PsycalApp.PSYCAL();

			if (cps.rh != "")
			{
				double t1 = double.Parse(cps.wb);
				if (t1 > 100.0 || t1 < -50.0) return cpy = Cal_Error (cpy);
				
				double p1 = double.Parse(cps.rh);
				if (p1 < 0.0 || p1 > 100.0) return cpy = Cal_Error (cpy);

				cpy = calp.cal_WBRH (t1, p1, po);
			}
			else if (cps.dp != "")
			{
				double t1 = double.Parse(cps.wb);
				if (t1 > 100.0 || t1 < -50.0) return cpy = Cal_Error (cpy);

				double t2 = double.Parse(cps.dp);
				if (t2 > 100.0 || t2 < -50.0) return cpy = Cal_Error (cpy);

				cpy = calp.cal_WBDP (t1, t2, po);
			}
			else if (cps.hi != "")
			{
				double t1 = double.Parse(cps.wb);
				if (t1 > 100.0 || t1 < -50.0) return cpy = Cal_Error (cpy);

				double h1 = double.Parse(cps.hi);
				if (h1 > 50.0 || h1 < -10.0) return cpy = Cal_Error (cpy);

				cpy = calp.cal_WBH (t1, h1, po);
			}
			else if (cps.xi != "")
			{
				double t1 = double.Parse(cps.wb);
				if (t1 > 100.0 || t1 < -50.0) return cpy = Cal_Error (cpy);

				double x1 = double.Parse(cps.xi);
				if (x1 > 0.055 || x1 < 0.0) return cpy = Cal_Error (cpy);

				cpy = calp.cal_WBX (t1, x1, po);
			}
			return cpy;
		}

		/// <summary>
		/// Pairs of rh with db or wb were already routed away, so only dp, hi and xi remain as
		/// partners.
		/// </summary>
		private PsycalApp.PSYCAL Cal_Rh (strPSY cps, double po)
		{

			PsycalApp calp = new PsycalApp(m_unit);
			PsycalApp.PSYCAL cpy = new PsycalApp.PSYCAL();

			if (cps.dp != "")
			{
				double p1 = double.Parse(cps.rh);
				if (p1 < 0.0 || p1 > 100.0) return cpy = Cal_Error (cpy);

				double t2 = double.Parse(cps.dp);
				if (t2 > 100.0 || t2 < -50.0) return cpy = Cal_Error (cpy);

				cpy = calp.cal_RHDP (p1, t2, po);
			}

			else if (cps.hi != "")
			{
				double p1 = double.Parse(cps.rh);
				if (p1 < 0.0 || p1 > 100.0) return cpy = Cal_Error (cpy);

				double h1 = double.Parse(cps.hi);
				if (h1 > 50.0 || h1 < -10.0) return cpy = Cal_Error (cpy);

				cpy = calp.cal_RHH (p1, h1, po);
			}
			else if (cps.xi != "")
			{
				double p1 = double.Parse(cps.rh);
				if (p1 < 0.0 || p1 > 100.0) return cpy = Cal_Error (cpy);

				double x1 = double.Parse(cps.xi);
				if (x1 > 0.055 || x1 < 0.0) return cpy = Cal_Error (cpy);

				cpy = calp.cal_RHX (p1, x1, po);
			}
			return cpy;
		}

		/// <summary>
		/// dp with xi is marked as an error without parsing, so that pair never produces a point.
		/// </summary>
		private PsycalApp.PSYCAL Cal_Dp (strPSY cps, double po)
		{

			PsycalApp calp = new PsycalApp(m_unit);
			PsycalApp.PSYCAL cpy = new PsycalApp.PSYCAL();

			if (cps.hi != "")
			{
				double dp = double.Parse(cps.dp);
				if (dp > 100.0 || dp < -50.0) return cpy = Cal_Error (cpy);

				double hi = double.Parse(cps.hi);
				if (hi > 50.0 || hi < -10.0) return cpy = Cal_Error (cpy);

				cpy = calp.cal_DPH (dp, hi, po);
			}
			else if (cps.xi != "")
			{
				cpy = Cal_Error (cpy);
			}
			return cpy;
		}

		/// <summary>
		/// Only the hi/xi pair is left here.
		/// </summary>
		private PsycalApp.PSYCAL Cal_Hi (strPSY cps, double po)
		{

			PsycalApp calp = new PsycalApp(m_unit);
			PsycalApp.PSYCAL cpy = new PsycalApp.PSYCAL();

			if (cps.xi != "")
			{
				double hi = double.Parse(cps.hi);
				if (hi > 50.0 || hi < -10.0) return cpy = Cal_Error (cpy);

				double x1 = double.Parse(cps.xi);
				if (x1 > 0.055 || x1 < 0.0) return cpy = Cal_Error (cpy);

				cpy = calp.cal_HX (hi, x1, po);
			}
			return cpy;
		}

		/// <summary>
		/// Sets every property to PSY_ERROR (999.0) so the caller can detect a failed point, zeroes
		/// db1, db2, xi1 and xi2, and shows a warning. Callers assign the returned value to their
		/// result.
		/// </summary>
		private PsycalApp.PSYCAL Cal_Error (PsycalApp.PSYCAL psy)
		{

			PsycalFunction f = new PsycalFunction();

			psy.db = psy.wb = psy.rh = psy.dp = psy.hi = psy.xi = psy.px = psy.dn = f.PSY_ERROR;
			psy.db1 = psy.db2 = psy.xi1 = psy.xi2 = 0.0;

			MessageBox.Show ("Over Range or No Available Error !", "PsycalCalc エラー", 
									MessageBoxButtons.OK, 
									MessageBoxIcon.Warning);

			return psy;
		}

		/// <summary>
		/// Sets every listed field, including mt, to 0.0; unlike Cal_Error it shows no message.
		/// </summary>
		public PsycalApp.PSYCAL Cal_Initia(PsycalApp.PSYCAL psy)
		{
			psy.mt = psy.db1 = psy.db2 = psy.db = psy.dn = psy.dp = 
				psy.hi = psy.px = psy.rh  = psy.wb  = psy.xi  = 
				psy.xi1 = psy.xi2 = 0.0;
			
			return psy;

		}
	}
}
