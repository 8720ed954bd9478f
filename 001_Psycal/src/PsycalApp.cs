/*
 * Computes the state of moist air from two known quantities plus the pressure po, and from that
 * state works out cooling, heating, mixing and load figures. Each two-input cal_ method
 * range-checks its inputs in most cases, calls PsycalFunction helpers in a fixed chain (humidity,
 * vapor pressure, relative humidity, dew point, enthalpy, density), and packs the values through
 * SetData into a new PSYCAL. On failure, Psycal_Error shows a message box and returns a record
 * filled with pf.PSY_ERROR, which callers detect by comparing a field. Three inputs have no direct
 * formula (wet bulb with rh, wet bulb with dew point, rh with enthalpy), so those methods first
 * step to bracket the dry bulb and then close in with secant steps. The process methods (SHF,
 * heating, mixing) only chain these state methods, and the unit in m_un runs through every
 * enthalpy call.
 */
using System;
using System.Windows.Forms;

namespace Psycal {
	/// <summary>
	/// Keeps one helper and one enthalpy unit and nothing else between calls, so one instance can
	/// serve any number of calculations in the same unit.
	/// </summary>
	public class PsycalApp {
		///	<summary>
		///  PSYCAL: Psychrometric Chart Calculation Result Class
		///    db  : Dry Bulb Temperature
		///    db1 : Dry Bulb Temperature range from 
		///    db2 : Dry Bulb Temperature range to
		///    wb  : Wet Bulb Temperature
		///    rh  : Relative Humidity
		///    dp  : Dew Point Temperature
		///    hi  : Enthalpy
		///    xi  : Humidity
		///    xi1 : Humidity range from
		///    xi2 : Humidity range to
		///    px  : Vapor Pressure
		///    dn  : Specific Volume
		///    mt  : Saturation temperature
		///  </summary>
		public class PSYCAL {
			public double db;
			/// <summary>
			/// No method here sets the range fields to anything but 0.0, because both SetData and
			/// cal_Dlt zero them.
			/// </summary>
			public double db1, db2;
			public double wb;
			public double rh;
			public double dp;
			public double hi;
			public double xi;
			public double xi1, xi2;
			public double px;
			public double dn;
			/// <summary>
			/// Only cal_SHF passes a nonzero mt; every other path gives 0.0 through SetData.
			/// </summary>
			public double mt;

			public PSYCAL() {
				db = db1 = db2 = 0.0;
				wb = rh = hi = dp = 0.0;
				xi = xi1 = xi2 = 0.0;
				px = dn = mt = 0.0;
			}
		}
		///	<summary>
		///  PSYCAL: PsycalFunction Class
		///  </summary>
		private PsycalFunction pf = new PsycalFunction();
		///	<summary>
		///  PSYCAL: Unit of enthalpy
		///    :0 kcal/kg
		///    :1 Wh/kg
		///    :2 kJ/kg
		///  </summary>
		public int m_un;

		///	<summary>
		///  PSYCAL: Constructor
		///  </summary>
		public PsycalApp( int unit ) {
			// The unit goes into every Entalpy, Ab_hidb and Db_hixi call, so it sets the unit of
			// returned hi and of hi arguments alike; the fixed hi limits of -10 to 50 used below
			// apply in whatever unit this selects.
			m_un = unit;
		}

		///	<summary>
		///  PSYCAL: calculate by Dry Bulb and Web Bulb
		///  </summary>
		public PSYCAL cal_DBWB( double db, double wb, double po ) {
			// The wet bulb may not exceed the dry bulb, and both must lie in -50 to 100.
			if( wb > db ) return Psycal_Error( " cal_DBWB " );
			if( db > 100 || db < -50 ) return Psycal_Error( " cal_DBWB " );
			if( wb > 100 || wb < -50 ) return Psycal_Error( " cal_DBWB " );
			double xi = 0.0;
			// The branch depends on the sign of wb, and exactly 0.0 takes the Ab_dww path.
			if( wb >= 0.0 ) xi = pf.Ab_dww( db, wb, po );
			else xi = pf.Ab_dwi( db, wb, po );
			double px = pf.Vp_xi( xi, po );
			if( px == pf.PSY_ERROR ) return Psycal_Error( " cal_DBWB / Vp_xi " );
			double rh = 0.0;
			// Equal temperatures are set to exactly 100 rather than computed, so rounding cannot
			// yield a value just off 100.
			if( db == wb ) rh = 100.0;
			else {
				rh = pf.Hum_db( db, px );
				if( rh == pf.PSY_ERROR ) return Psycal_Error( " cal_DBWB / Hum_db " );
			}
			double dp = pf.Dew_t( px );
			if( dp == pf.PSY_ERROR ) return Psycal_Error( " cal_DBWB / Dew_t " );
			double hi = pf.Entalpy( db, xi, m_un );
			double dn = pf.Spedn( db, xi, po );
			return SetData( db, wb, rh, dp, hi, xi, px, dn, 0.0 );
		}

		///	<summary>
		///  PSYCAL: calculate by Dry Bulb and Humidity
		///  </summary>
		public PSYCAL cal_DBRH( double db, double rh, double po ) {
			double px = 0.0;
			double xi = 0.0;
			double wb = 0.0;
			double dp = 0.0;
			double hi = 0.0;
			double dn = 0.0;
			if( db > 100 || db < -50 ) return Psycal_Error( " cal_DBRH " );
			// Exactly 100 is handled before the rh range check and takes dp and wb equal to db,
			// with no Wb_dbxi or Dew_t call and no error checks.
			if( rh == 100.0 ) {
				dp = wb = db;
				xi = pf.Abs_p( pf.Vp_dbrh( db, rh ), po );
				hi = pf.Entalpy( db, xi, m_un );
				px = pf.Vp_dbrh( db, rh );
				dn = pf.Spedn( db, xi, po );
				return SetData( db, wb, rh, dp, hi, xi, px, dn, 0.0 );
			}
			if( rh > 100 || rh < 0.0 ) return Psycal_Error( " cal_DBRH " );
			px = pf.Vp_dbrh( db, rh );
			if( px == pf.PSY_ERROR ) return Psycal_Error( " cal_DBRH / Vp_dbrh " );
			xi = pf.Abs_p( px, po );
			if( xi == pf.PSY_ERROR ) return Psycal_Error( " cal_DBRH / Abs_p " );
			wb = pf.Wb_dbxi( db, xi, po );
			if( wb == pf.PSY_ERROR ) return Psycal_Error( " cal_DBRH / Wb_dbxi " );
			dp = pf.Dew_t( px );
			if( dp == pf.PSY_ERROR ) return Psycal_Error( " cal_DBRH / Dew_t " );
			hi = pf.Entalpy( db, xi, m_un );
			dn = pf.Spedn( db, xi, po );
			return SetData( db, wb, rh, dp, hi, xi, px, dn, 0.0 );
		}

		///	<summary>
		///  PSYCAL: calculate by Dry Bulb and Dew Temperature
		///  </summary>
		public PSYCAL cal_DBDP( double db, double dp, double po ) {
			if( db > 100 || db < -50 || dp > db ) return Psycal_Error( " cal_DBDP " );
			// Saturation pressure at the dew point is the actual vapor pressure, which fixes the
			// humidity at any db.
			double px = pf.Vp_dbrh( dp, 100.0 );
			if( px == pf.PSY_ERROR ) return Psycal_Error( " cal_DBDP / Vp_dbrh " );
			double xi = pf.Abs_p( px, po );
			if( xi == pf.PSY_ERROR ) return Psycal_Error( " cal_DBRH / Abs_p " );
			double wb = pf.Wb_dbxi( db, xi, po );
			if( wb == pf.PSY_ERROR ) return Psycal_Error( " cal_DBDP / Wb_dbxi " );
			// Vapor pressure is derived again from xi, and this xp, not px, is stored in the
			// result.
			double xp = pf.Vp_xi( xi, po );
			if( xp == pf.PSY_ERROR ) return Psycal_Error( " cal_DBDP / Vp_xi " );
			double rh = 0.0;
			if( db == dp ) rh = 100.0;
			else {
				rh = pf.Hum_db( db, xp );
				if( rh == pf.PSY_ERROR ) return Psycal_Error( " cal_DBDP / Hum_db " );
			}
			double hi = pf.Entalpy( db, xi, m_un );
			double dn = pf.Spedn( db, xi, po );
			return SetData( db, wb, rh, dp, hi, xi, xp, dn, 0.0 );
		}

		///	<summary>
		///  PSYCAL: calculate by Dry Bulb and Enthalpy
		///  </summary>
		public PSYCAL cal_DBH( double db, double hi, double po ) {
			if( db > 100 || db < -50 ) return Psycal_Error( " cal_DBH " );
			// sa is the enthalpy of dry air and ei the saturated enthalpy at this db, so an hi
			// outside sa..ei has no state at this temperature.
			double sa = pf.Entalpy( db, 0.0, m_un );
			double xi = pf.Abs_p( pf.Vp_dbrh( db, 100.0 ), po );
			double ei = pf.Entalpy( db, xi, m_un );
			if( sa > hi || ei < hi ) return Psycal_Error( " cal_DBH " );
			// The humidity that gives hi at db comes from Ab_hidb, and every later value is
			// derived from it.
			double x = pf.Ab_hidb(hi, db, m_un);
			double wb = pf.Wb_dbxi(db,x, po);
			if(wb == pf.PSY_ERROR) return Psycal_Error(" cal_DBH / Wb_dbxi ");
			double px = pf.Vp_xi(x, po);
			if(px == pf.PSY_ERROR) return Psycal_Error(" cal_DBH / Vp_xi ");
			double rh = pf.Hum_db(db, px);
			if(rh == pf.PSY_ERROR) return Psycal_Error(" cal_DBH / Hum_db ");
			double dp = pf.Dew_t(px);
			if(dp == pf.PSY_ERROR) return Psycal_Error(" cal_DBH / Dew_t ");
			double dn = pf.Spedn(db, x, po);
			return SetData( db, wb, rh, dp, hi, x, px, dn, 0.0 );
		}

		///	<summary>
		///  PSYCAL: calculate by Dry Bulb and Humidity
		///  </summary>
		public PSYCAL cal_DBX( double db, double xi, double po ) {
			if( db > 100 || db < -50 ) return Psycal_Error( " cal_DBX " );
			// ma is the saturated humidity at db, the highest xi accepted; xi of zero or below is
			// rejected here, while cal_RHX allows zero.
			double pi = pf.Vp_dbrh( db, 100.0 );
			double ma = pf.Abs_p( pi, po );
			if( xi <= 0 || xi > ma ) return Psycal_Error( " cal_DBX " );
			double wb = pf.Wb_dbxi( db, xi, po );
			if( wb == pf.PSY_ERROR ) return Psycal_Error( " cal_DBX / Wb_dbxi " );
			double px = pf.Vp_xi( xi, po );
			if( px == pf.PSY_ERROR ) return Psycal_Error( " cal_DBX / Vp_xi " );
			double rh = pf.Hum_db( db, px );
			if( rh == pf.PSY_ERROR ) return Psycal_Error( " cal_DBX / Hum_db " );
			double dp = pf.Dew_t( px );
			if( dp == pf.PSY_ERROR ) return Psycal_Error( " cal_DBX / Dew_t " );
			double hi = pf.Entalpy( db, xi, m_un );
			double dn = pf.Spedn( db, xi, po );
			return SetData( db, wb, rh, dp, hi, xi, px, dn, 0.0 );
		}

		///	<summary>
		///  PSYCAL: calculate by Wet Bulb and Humidity
		///  </summary>
		public PSYCAL cal_WBRH( double wb, double rh, double po ) {
			double db = 0.0;
			double x1 = 0.0;
			double x2 = 0.0;
			double n1 = 0.0;
			double n2 = 0.0;
			double px = 0.0;
			double xi = 0.0;
			double dp = 0.0;
			double hi = 0.0;
			double dn = 0.0;
			double dB, n, m2, m1, m0;
			// The search starts at -50 with 10-degree steps; m0 is the half-width of the next
			// bracket and shrinks by m2, tenfold, each pass.
			dB = m0 = 10.0; m1 = -50.0; m2 = 10.0;
			n1 = m1; n = dB;
			// rh of exactly 100 means the dry bulb equals the wet bulb, so no search is needed.
			if( rh == 100 ) {
				db = wb;
				xi = pf.Abs_p( pf.Vp_dbrh( db, rh ), po );
				px = pf.Vp_dbrh( db, rh );
				dp = pf.Dew_t( px );
				hi = pf.Entalpy( db, xi, m_un );
				dn = pf.Spedn( db, xi, po );
				return SetData( db, wb, rh, dp, hi, xi, px, dn, 0.0 );
			}
			if( rh >= 100 || rh <= 0 ) {
				return Psycal_Error( " cal_WBRH " );
			}
			// Steps x1 through -40, -30, ... until the wet bulb at that dry bulb and rh first
			// exceeds wb, leaving n1 as the last point below; if that happens at 30 the bracket is
			// 20..30.
			for( ; ; ) {
				x1 = n1 + n;
				xi = pf.Abs_p( pf.Vp_dbrh( x1, rh ), po );
				if( pf.Wb_dbxi( x1, xi, po ) > wb ) break;
				n1 = x1;
			}

			// Secant refinement: n2 and x2 are the wet bulbs at the bracket ends, and the loop
			// ends once their difference is under 1e-12 as the bracket narrows.
			for( ; ; ) {
				xi = pf.Abs_p( pf.Vp_dbrh( n1, rh ), po );
				// A negative humidity counts as failure here, rather than a compare with
				// PSY_ERROR.
				if( xi < 0 ) return Psycal_Error( " cal_WBRH / Vp_dbrh " );
				n2 = pf.Wb_dbxi( n1, xi, po );
				if( n2 == pf.PSY_ERROR ) return Psycal_Error( " cal_WBRH / Wb_dbxi " );
				xi = pf.Abs_p( pf.Vp_dbrh( x1, rh ), po );
				if( xi < 0 ) return Psycal_Error( " cal_WBRH / Vp_dbrh " );
				x2 = pf.Wb_dbxi( x1, xi, po );
				if( x2 == pf.PSY_ERROR ) return Psycal_Error( " cal_WBRH / Wb_dbxi " );
				m1 = x2 - n2;
				if( Math.Abs( m1 ) < Math.Pow( 10.0, -12.0 ) ) break;
				// Linear interpolation to wb; with n1=20 giving 18, x1=30 giving 24 and wb=20, db
				// = 30 - 4/6*10 = 23.33, and the next bracket is 22.33..24.33 as m0 becomes 1.
				db = x1 - ( x2 - wb ) / m1 * ( x1 - n1 );
				m0 = m0 / m2;
				n1 = db - m0;
				x1 = db + m0;
			}
			// The converged dry bulb must not fall below the wet bulb.
			if( wb > db ) return Psycal_Error( " cal_WBRH " );
			px = pf.Vp_dbrh( db, rh );
			dp = pf.Dew_t( px );
			xi = pf.Abs_p( px, po );
			hi = pf.Entalpy( db, xi, m_un );
			dn = pf.Spedn( db, xi, po );
			return SetData( db, wb, rh, dp, hi, xi, px, dn, 0.0 );
		}

		///	<summary>
		///  PSYCAL: calculate by Wet Bulb and Dew Temperature
		///  </summary>
		public PSYCAL cal_WBDP( double wb, double dp, double po ) {
			double xi = 0.0;
			double dB = 0.0;
			double x1 = 0.0;
			double x2 = 0.0;
			double x3 = 0.0;
			double db = 0.0;
			double rh = 0.0;
			double px = 0.0;
			double hi = 0.0;
			double dn = 0.0;
			double m2, d, n;
			double m0, m1, n1;
			m0 = m2 = 10.0;	//整合
			m1 = 0.0;	//整合
			n1 = -50.0;	//上限100.0下限-50.0
			n = m0;
			// Equal wet bulb and dew point means saturation, so db and rh follow directly.
			if( wb == dp ) {
				db = wb;
				rh = 100.0;
				// Since db equals wb, exactly one of these two calls runs, chosen by sign.
				if( db >= 0 ) x1 = pf.Ab_dww( db, wb, po );
				if( wb < 0.0 ) x1 = pf.Ab_dwi( db, wb, po );
				hi = pf.Entalpy( db, x1, m_un );
				px = pf.Vp_xi( x1, po );
				dn = pf.Spedn( db, x1, po );
				return SetData( db, wb, rh, dp, hi, x1, px, dn, 0.0 );
			}
			if( dp > wb ) return Psycal_Error( " cal_WBDP " );
			if( dp < -50 || dp > 100 ) return Psycal_Error( " cal_WBDP " );
			// The dew point fixes the humidity, so only the dry bulb is searched for, at constant
			// xi.
			xi = pf.Abs_p( pf.Vp_dbrh( dp, 100.0 ), po );
			// Steps d up by 10 from -40 until the wet bulb at d passes wb; n1 keeps the last point
			// below.
			for( ; ; ) {
				d = n1 + n;
				x2 = pf.Wb_dbxi( d, xi, po );
				if( x2 == pf.PSY_ERROR ) return Psycal_Error( " cal_WBDP " );
				if( x2 > wb ) {
					break;
				}
				n1 = d;
			}
			for( ; ; ) {
				x1 = pf.Wb_dbxi( n1, xi, po );
				x3 = pf.Wb_dbxi( d, xi, po );
				m1 = d - n1;
				m2 = x3 - x1;
				if( Math.Abs( m2 ) < Math.Pow( 10.0, -12.0 ) ) break;
				// With n1=20 giving 17, d=30 giving 22 and wb=20, dB = 30 - 2/5*10 = 26, and the
				// next bracket is 25..27.
				dB = d - ( x3 - wb ) / m2 * m1;
				m0 = m0 / 10.0;
				n1 = dB - m0;
				d = dB + m0;
			}
			db = dB;
			px = pf.Vp_xi( xi, po );
			if( px == pf.PSY_ERROR ) return Psycal_Error( " cal_WBDP / Vp_xi " );
			rh = pf.Hum_db( db, px );
			if( rh == pf.PSY_ERROR ) return Psycal_Error( " cal_WBDP / Hum_db " );
			// xi is derived again from px, so the stored humidity is consistent with the stored
			// vapor pressure.
			xi = pf.Abs_p( px, po );
			if( xi == pf.PSY_ERROR ) return Psycal_Error( " cal_WBDP / Abs_p " );
			hi = pf.Entalpy( db, xi, m_un );
			dn = pf.Spedn( db, xi, po );
			return SetData( db, wb, rh, dp, hi, xi, px, dn, 0.0 );
		}

		///	<summary>
		///  PSYCAL: calculate by Wet Bulb and Enthalpy
		///  </summary>
		public PSYCAL cal_WBH( double wb, double hi, double po ) {
			PSYCAL p;
			// Walks db up from wb in steps dD; on each overshoot of the target wet bulb it steps
			// back and divides the step by 10, stopping once the step is below 0.0001.
			double db = wb;
			double dB = 10.0, dD = 1.0;
			for( ; ; ) {
				p = cal_DBH( db, hi, po );
				// A failed cal_DBH ends the walk and its error record is returned as it stands.
				if(p.db==pf.PSY_ERROR) break;
				if( db > 100 || db < -50 ) return Psycal_Error( " cal_WBH " );
				if( p.wb > wb ) {
					// Example: from wb=20, if db=25 first overshoots, db returns to 24, dD becomes
					// 0.1 and the next try is 24.1.
					db = db - dD;
					dD = dD / dB;
					if( dD < 0.0001 ) break;
				} 
				db = db + dD;
			}
			// p is the cal_DBH state of the last db tried, the one whose wet bulb just passed wb.
			return p;
		}

		///	<summary>
		///  PSYCAL: calculate by Wet Bulb and Humidity
		///  </summary>
		public PSYCAL cal_WBX( double wb, double xi, double po ) {
			double db=0.0;
			// Here exactly 0.0 takes the Db_xiwbi branch, unlike cal_DBWB, where 0.0 goes to the
			// water branch.
			if( wb > 0.0 ) db = pf.Db_xiwbw( xi, wb, po );
			else db = pf.Db_xiwbi( xi, wb, po );
			if( wb > db ) return Psycal_Error( " cal_WBX " );
			double pi = pf.Vp_dbrh( db, 100.0 );
			double ma = pf.Abs_p( pi, po );
			// xi must lie between 0 and both the saturated humidity at the derived db and 0.05.
			if( xi < 0 || xi > ma || xi > 0.05 ) return Psycal_Error( " cal_WBX " );
			double px = pf.Vp_xi( xi, po );
			if( px == pf.PSY_ERROR ) return Psycal_Error( " cal_WBX / Vp_xi " );
			double rh = pf.Hum_db( db, px );
			if( rh == pf.PSY_ERROR ) return Psycal_Error( " cal_WBX / Hum_db " );
			double hi = pf.Entalpy( db, xi, m_un );
			double dp = pf.Dew_t( px );
			if( dp == pf.PSY_ERROR ) return Psycal_Error( " cal_WBX / Dew_t " );
			double dn = pf.Spedn( db, xi, po );
			return SetData( db, wb, rh, dp, hi, xi, px, dn, 0.0 );
		}

		///	<summary>
		///  PSYCAL: calculate by Humidity and Dew Temperature
		///  </summary>
		public PSYCAL cal_RHDP( double rh, double dp, double po ) {
			double db = 0.0; double wb = 0.0;
			double xi = 0.0; double hi = 0.0;
			double xp = 0.0; double dn = 0.0;
			if( rh == 100.0 ) {
				wb = db = dp;
				xi = pf.Abs_p( pf.Vp_dbrh( dp, 100.0 ), po );
				hi = pf.Entalpy( db, xi, m_un );
				xp = pf.Vp_xi( xi, po );
				dn = pf.Spedn( db, xi, po );
				return SetData( db, wb, rh, dp, hi, xi, xp, dn, 0.0 );
			}
			if( rh > 100.0 || rh < 0.0 ) return Psycal_Error( " cal_RHDP " );
			if( dp < -50 || dp > 100 ) return Psycal_Error( " cal_RHDP " );
			// Humidity and vapor pressure follow from the dew point alone; Dew_prh then gives the
			// dry bulb at which that pressure yields rh.
			xi = pf.Abs_p( pf.Vp_dbrh( dp, 100.0 ), po );
			xp = pf.Vp_xi( xi, po );
			db = pf.Dew_prh( xp, rh );
			wb = pf.Wb_dbxi( db, xi, po );
			if( wb == pf.PSY_ERROR ) return Psycal_Error( " cal_RHDP / Wb_dbxi " );
			// rh is overwritten with the value Hum_db gives at the found db, so the result carries
			// the computed rh, not the argument.
			rh = pf.Hum_db( db, xp );
			if( rh == pf.PSY_ERROR ) return Psycal_Error( " cal_RHDP / Hum_db " );
			hi = pf.Entalpy( db, xi, m_un );
			dn = pf.Spedn( db, xi, po );
			return SetData( db, wb, rh, dp, hi, xi, xp, dn, 0.0 );
		}

		///	<summary>
		///  PSYCAL: calculate by Humidity and Enthalpy
		///  </summary>
		public PSYCAL cal_RHH( double rh, double hi, double po ) {
			double dT;
			double xi = 0;
			double c1 = 0.0;
			double c2 = 0.0;
			double px = 0.0;
			double wb = 0.0;
			double dp = 0.0;
			double dn = 0.0;
			double m2, m0, m1, e1, n;
			// Search setup: start at -50, step 10, and shrink the bracket half-width dT tenfold
			// per pass.
			dT = m2 = 10.0;
			n = -50.0;
			m1 = 0.0;
			m0 = e1 = 10.0;
			if( rh > 100 || rh < 0 ) return Psycal_Error( " cal_RHH " );
			if( hi > 50 || hi < -10 ) return Psycal_Error( " cal_RHH " );
			// Steps c1 up until the enthalpy at rh first exceeds hi, leaving n as the last point
			// below.
			for( ; ; ) {
				c1 = n + m2;
				xi = pf.Abs_p( pf.Vp_dbrh( c1, rh ), po );
				if( pf.Entalpy( c1, xi, m_un ) > hi ) break;
				n = c1;
			}
			for( ; ; ) {
				xi = pf.Abs_p( pf.Vp_dbrh( n, rh ), po );
				c2 = pf.Entalpy( n, xi, m_un );
				xi = pf.Abs_p( pf.Vp_dbrh( c1, rh ), po );
				e1 = pf.Entalpy( c1, xi, m_un );
				m0 = e1 - c2;
				if( Math.Abs( m0 ) < Math.Pow( 10.0, -12.0 ) ) break;
				// Secant on enthalpy; with n=20 giving 40, c1=30 giving 50 and hi=45, m1 = 30 -
				// 5/10*10 = 25.
				m1 = c1 - ( e1 - hi ) / m0 * ( c1 - n );
				dT = dT / m2;
				n = m1 - dT;
				c1 = m1 + dT;
			}
			double db = m1;
			// A dry bulb above 100 found by the search is rejected.
			if( db > 100.0 ) return Psycal_Error( " cal_RHH " );
			xi = pf.Abs_p( pf.Vp_dbrh( db, rh ), po );
			wb = pf.Wb_dbxi( db, xi, po );
			if( wb == pf.PSY_ERROR ) return Psycal_Error( " cal_RHH / Wb_dbxi " );
			px = pf.Vp_xi( xi, po );
			hi = pf.Entalpy( db, xi, m_un );
			dp = pf.Dew_t( px );
			if( dp == pf.PSY_ERROR ) return Psycal_Error( " cal_RHH / Dew_t " );
			dn = pf.Spedn( db, xi, po );
			return SetData( db, wb, rh, dp, hi, xi, px, dn, 0.0 );
		}

		///	<summary>
		///  PSYCAL: calculate by Humidity and Humidity
		///  </summary>
		public PSYCAL cal_RHX( double rh, double xi, double po ) {
			if( rh > 100 || rh < 0 ) return Psycal_Error( " cal_RHX " );
			// Humidity must be in 0..0.055 and rh in 0..100.
			if( xi > 0.055 || xi < 0 ) return Psycal_Error( " cal_RHX " );
			double px = pf.Vp_xi( xi, po );
			if( px == pf.PSY_ERROR ) return Psycal_Error( " cal_RHX / Vp_xi " );
			// The dry bulb comes from the vapor pressure and rh, and xi is then derived again from
			// px.
			double db = pf.Dew_prh( px, rh );
			xi = pf.Abs_p( px, po );
			double wb = pf.Wb_dbxi( db, xi, po );
			if( wb == pf.PSY_ERROR ) return Psycal_Error( " cal_RHX / Wb_dbxi " );
			double dp = pf.Dew_t( px );
			if( dp == pf.PSY_ERROR ) return Psycal_Error( " cal_RHX / Dew_t " );
			double hi = pf.Entalpy( db, xi, m_un );
			double dn = pf.Spedn( db, xi, po );
			return SetData( db, wb, rh, dp, hi, xi, px, dn, 0.0 );
		}

		///	<summary>
		///  PSYCAL: calculate by Dew Temperature and Enthalpy
		///  </summary>
		public PSYCAL cal_DPH( double dp, double hi, double po ) {
			if( hi > 50 || hi < -10 ) return Psycal_Error( " cal_DPH " );
			double xi = pf.Abs_p( pf.Vp_dbrh( dp, 100.0 ), po );
			// At fixed humidity the dry bulb follows directly from hi.
			double db = pf.Db_hixi( hi, xi, m_un );
			double wb = pf.Wb_dbxi( db, xi, po );
			// A derived wet bulb above the dry bulb is the only check of the dry bulb Db_hixi
			// returns.
			if( wb > db ) return Psycal_Error( " cal_DPH " );
			double px = pf.Vp_xi( xi, po );
			if( px == pf.PSY_ERROR ) return Psycal_Error( " cal_DPH / Vp_xi " );
			double rh = pf.Hum_db( db, px );
			double dn = pf.Spedn( db, xi, po );
			return SetData( db, wb, rh, dp, hi, xi, px, dn, 0.0 );
		}

		///	<summary>
		///  PSYCAL: calculate by Enthalpy and Humidity
		///  </summary>
		public PSYCAL cal_HX( double hi, double xi, double po ) {
			if( xi > 0.055 || xi < 0 ) return Psycal_Error( " cal_HX " );
			if( hi > 50 || hi < -10 ) return Psycal_Error( " cal_HX " );
			// Enthalpy and humidity fix the dry bulb directly, so no search is needed.
			double db = pf.Db_hixi( hi, xi, m_un );
			double wb = pf.Wb_dbxi( db, xi, po );
			if( wb > db ) return Psycal_Error( " cal_HX " );
			double px = pf.Vp_xi( xi, po );
			if( px == pf.PSY_ERROR ) return Psycal_Error( " cal_HX / Vp_xi " );
			double rh = pf.Hum_db( db, px );
			double dp = pf.Dew_t( px );
			if( dp == pf.PSY_ERROR ) return Psycal_Error( " cal_HX / Dew_t " );
			double dn = pf.Spedn( db, xi, po );
			return SetData( db, wb, rh, dp, hi, xi, px, dn, 0.0 );
		}

		///	<summary>
		///  PSYCAL: Thermal Quantity calculation program ( I )
		///  </summary>
		public double cal_TH_GDh( double g, double dh ) {
			// Heat equals enthalpy difference times mass flow.
			return dh * g;
		}

		///	<summary>
		///  PSYCAL: Thermal Quantity calculation program ( II )
		///  </summary>
		public double cal_AIR_KcalDh( double kcal, double dh ) {
			// Mass flow equals heat over enthalpy difference; dh of zero gives infinity or NaN,
			// since double division does not throw.
			return kcal / dh;
		}

		///	<summary>
		///  PSYCAL: Thermal Quantity calculation program ( III )
		///  </summary>
		public double cal_H_KcalG( double kcal, double g ) {
			// Enthalpy change per unit mass; g of zero gives infinity or NaN.
			return kcal / g;
		}

		///	<summary>
		///  PSYCAL: shf calculation program ( I )
		///  </summary>
		public PSYCAL cal_SHF( PSYCAL pn, double shf, double cf, double mt, double po, double sa_limit ) {
			double db = 0, wb, n, dn, m0, m1, m2, m7, m3;
			double dt = pn.db, h = pn.hi, x2 = pn.xi;
			double h0=h;double x0=x2;
			// A limit of 0 means the 10 default.
			if(sa_limit==0) sa_limit=10;
			do {
				// n is the temperature at which the current humidity reaches cf*100 percent rh, so
				// cf is a fraction.
				n = pf.Dew_prh( pf.Vp_xi( x2, po ), cf * 100 );
				if( shf == 1.0 ) {
					// With SHF 1 there is no humidity change, so the result is the point at rh
					// cf*100 with x2 unchanged.
					MessageBox.Show("Due to SHF=1, SA sets at the saturation point !", "エラー", 
							MessageBoxButtons.OK, MessageBoxIcon.Warning);
					dt = n;break;
				}else if(n < sa_limit || n== pf.PSY_ERROR)
				{
					// mt equal to 99 asks for the state at the limit; its db goes out as mt and
					// its hi as hi.
					if(mt==99) 
					{
						PSYCAL p=cal_Limit_Satemp(x0,h0,shf,sa_limit,po);
						mt=p.db;
						h=p.hi;
					}
					// The returned record has PSY_ERROR in every field except hi and mt, so
					// callers must test db, not hi.
					n=dn=m0=m1=db=m2=wb=dt=pf.PSY_ERROR;
					return SetData(dt,wb,m0,m1,h,m2,db,dn,mt);
				}
				// m7 is how far the temperature fell this pass; the loop goes on only while it is
				// at least 1e-12, so a zero change or a rise ends it.
				m7=dt-n;
				dt=n;
				// h minus the enthalpy at the new temperature and old humidity is the sensible
				// drop; dividing by shf gives the total drop, so sensible 4 with shf 0.8 lowers h
				// by 5.
				m3=(h-pf.Entalpy(dt,x2,m_un))/shf;
				h=h-m3;
				x2=pf.Ab_hidb(h,dt,m_un);	//エンタルピ（ｈ，温度ｔ），単位種別，（h=0.0の値）

			} while ( m7 >= Math.Pow(10.0,-12.0) );
			wb = pf.Wb_dbxi( dt, x2, po );
			double rh = cf * 100;
			double px = pf.Vp_xi( x2, po );
			double dp = pf.Dew_t( px );
			h = pf.Entalpy( dt, x2, m_un );
			dn = pf.Spedn( dt, x2, po );
			// mt is raised to dt when dt reaches or exceeds it.
			if(dt>=mt) mt=dt;
			return SetData( dt, wb, rh, dp, h, x2, px, dn, mt );
		}

		///	<summary>
		///  PSYCAL: calculation program for saturated limit temperature
		///  </summary>
		public PSYCAL cal_Limit_Satemp(double x0, double h0, double shf, double sa_limit, double po)
		{
			// The sensible drop down to sa_limit divided by shf gives the total enthalpy drop;
			// sensible 6 with shf 0.75 gives 8.
			double x1 = (h0-pf.Entalpy(sa_limit,x0,m_un))/shf;	
			return cal_DBH(sa_limit,h0-x1,po);	

		}

		///	<summary>
		///  PSYCAL: shf calculation program ( Quantity & Thermal )
		///  </summary>
		public PSYCAL cal_SHF_AirQtyTh( PSYCAL p1, double shf, double cf, double kcal, double qty, double po ) {
			double xi = 0.0;
			double h1 = 0.0;
			// c9 is the enthalpy drop per unit mass, with mass as qty times pf.PSY_DN.
			double c9 = cal_H_KcalG( kcal, qty * pf.PSY_DN );
			if( shf == 1.0 ) xi = cal_RHX( cf * 100, p1.xi, po ).xi;
			else {
				// The latent share c9*(1-shf) is taken off at constant db to find the lower
				// humidity; c9=10 with shf 0.7 removes 3.
				h1 = p1.hi - c9 * ( 1.0 - shf );
				xi = cal_DBH( p1.db, h1, po ).xi;
			}
			// The final state has the full drop c9 and that humidity.
			return cal_HX( p1.hi - c9, xi, po );
		}

		///	<summary>
		///  PSYCAL: shf calculation program ( Saturated Temperature )
		///  </summary>
		public PSYCAL cal_SHF_FixedSaTemp( PSYCAL p1, double shf, double satemp, double po ) {
			double c=0.0;
			PSYCAL pn;
			// SHF 1 moves to satemp at unchanged humidity.
			if( shf == 1.0 ) pn = cal_DBX( satemp, p1.xi, po );
			else {
				// Same relation as cal_Limit_Satemp: the sensible drop to satemp over shf is the
				// total drop.
				c = ( p1.hi - pf.Entalpy( satemp, p1.xi, m_un ) ) / shf;
				pn = cal_DBH( satemp, p1.hi - c, po );
			}
			return pn;
		}

		///	<summary>
		///  PSYCAL: shf calculation program ( Off Temperature )
		///  </summary>
		public PSYCAL cal_SHF_FixedOffTemp( PSYCAL room, double offxi, double shf, double cf, double po ) {
			double h2 = 0.0;
			double c3 = 0.0;
			PSYCAL pn;
			// SHF 1 is handled apart because the formula below divides by shf - 1.
			if( shf == 1.0 ) pn = cal_RHX( cf * 100, offxi, po );
			else {
				h2 = pf.Entalpy( room.db, offxi, m_un );
				// This is solved from shf = (room.hi - h2) / (room.hi - c3), which gives the
				// coil-off enthalpy that keeps the room SHF.
				c3 = ( room.hi * shf - h2 ) / ( shf - 1.0 );
				// With room.hi=60, h2=55 and shf=0.5, c3 = (30-55)/(-0.5) = 50, and
				// (60-55)/(60-50) = 0.5 checks.
				pn = cal_HX( c3, offxi, po );
			}
			return pn;
		}

		///	<summary>
		///  PSYCAL: shf calculation program ( on Point by 0Cdifferences calculation )
		///  </summary>
		public PSYCAL cal_SHFOnPointDh( PSYCAL pt1, PSYCAL pt2, double dh, double po ) {
			double c5 = pt1.hi;
			double c6 = pt2.hi;
			// c7 is the sensible share of the enthalpy rise from pt1 to pt2, which divides by zero
			// when both hi are equal.
			double c7 = ( cal_DBX( pt2.db, pt1.xi, po ).hi - c5 ) / ( c6 - c5 );
			double c8 = c6 - dh;
			// db holds an enthalpy here, the sensible part of the new rise; with c5=40, c6=60,
			// c7=0.6 and dh=10, c8=50 and db=46.
			double db = ( c8 - c5 ) * c7 + c5;
			PSYCAL p1 = cal_HX( db, pt1.xi, po );
			// The temperature at that sensible enthalpy and pt1's humidity, combined with the
			// total c8, gives the on point.
			return cal_DBH( p1.db, c8, po );
		}

		///	<summary>
		///  PSYCAL: shf calculation program ( on Point by Thermal )
		///  </summary>
		public PSYCAL cal_SHFOnPointQtyTh( PSYCAL pt1, PSYCAL pt2, double qty, double th, double po ) {
			double c5 = pt1.hi;
			double c6 = pt2.hi;
			double c7 = ( cal_DBX( pt2.db, pt1.xi, po ).hi - c5 ) / ( c6 - c5 );
			// The enthalpy drop is heat over mass flow, with mass as qty times pt1's dn.
			double c8 = c6 - th / ( qty * pt1.dn );
			double db = ( c8 - c5 ) * c7 + c5;
			PSYCAL p1 = cal_HX( db, pt1.xi, po );
			return cal_DBH( p1.db, c8, po );
		}

		///	<summary>
		///  PSYCAL: shf calculation program ( on Point by Temperature differences )
		///  </summary>
		public PSYCAL cal_SHFOnPointDt( PSYCAL pt1, PSYCAL pt2, double dt, double po ) {
			double c5 = pt1.hi;
			double c6 = pt2.hi;
			double c7 = ( cal_DBX( pt2.db, pt1.xi, po ).hi - c5 ) / ( c6 - c5 );
			double t7 = pt2.db - dt;
			PSYCAL pn = cal_DBX( t7, pt1.xi, po );
			// Inverse of the sensible share: with pn.hi=46, c5=40 and c7=0.6, h = 10 + 40 = 50.
			double h = ( pn.hi - c5 ) / c7 + c5;
			return cal_DBH( pn.db, h, po );
		}

		///	<summary>
		///  PSYCAL: Heaing calculation program (Temp + )
		///  </summary>
		public PSYCAL cal_Heat_Temp( PSYCAL p, double temp, double po ) {
			double t2 = p.db + temp;
			// Heating at constant humidity raises db by temp.
			return cal_DBX( t2, p.xi, po );
		}

		///	<summary>
		///  PSYCAL: Heaing calculation program (Air)
		///  </summary>
		public PSYCAL cal_Heat_Air( PSYCAL p, double kcal, double saqty, double shf, double po ) {
			double c10 = saqty * pf.PSY_DN;
			// h1 takes all the heat, h2 only its sensible share; the temperature found at h2 and
			// the old humidity, paired with h1, puts the remaining heat into moisture.
			double h1 = p.hi + cal_H_KcalG( kcal, c10 );
			double h2 = p.hi + cal_H_KcalG( kcal, c10 ) * shf;
			PSYCAL p1 = cal_HX( h2, p.xi, po );
			return cal_DBH( p1.db, h1, po );
		}

		///	<summary>
		///  PSYCAL: Mix calculation program
		///  </summary>
		public PSYCAL cal_Mix( PSYCAL p1, PSYCAL p2, double ratio, double po ) {
			double x1 = p1.xi;
			double x2 = p2.xi;
			double h1 = p1.hi;
			double h2 = p2.hi;
			PSYCAL p;
			// A ratio of 0 returns the p2 object itself, not a copy.
			if( ratio == 0.0 ) p = p2;
			else {
				// ratio is parts of p1 per part of p2; ratio 3 gives x = (x2 + 3*x1)/4, three
				// quarters p1.
				double c1 = ( x2 + x1*ratio ) / ( 1+ratio );
				double c2 = ( h2 + h1*ratio ) / ( 1+ratio );
				p = cal_HX( c2, c1, po );
			}	
			return p;
		}

		///	<summary>
		///  PSYCAL: Heaing calculation program (Hum)
		///  </summary>
		public PSYCAL cal_Heat_Hum( PSYCAL pn, double shf, double dh, double po ) {
			// The sensible share of dh sets the temperature, and the full dh then sets the final
			// enthalpy at that temperature.
			double c8 = pn.hi + shf * dh;
			PSYCAL p1 = cal_HX( c8, pn.xi, po );
			return cal_DBH( p1.db, pn.hi + dh, po );
		}

		///	<summary>
		///  PSYCAL: Fun Heat calculation program
		///  </summary>
		public double cal_FanLoad( double qty, double sp ) {
			return qty * sp / 183600.0;
		}

		///	<summary>
		///  PSYCAL: Mix calculation program ( Humdity )
		///  </summary>
		public double cal_Udx( double u, double dx ) {
			return dx * u;
		}

		///	<summary>
		///  PSYCAL: Number Of Duct calculation program
		///  </summary>
		public double cal_Udh( double u, double dh ) {
			// u of zero gives infinity or NaN rather than an exception.
			return dh / u;
		}

		///	<summary>
		///  PSYCAL: Difference calculation program
		///  </summary>
		public PSYCAL cal_Dlt( PSYCAL p1, PSYCAL p2 ) {
			// Differences are absolute, so the order of p1 and p2 does not matter, and no
			// PSY_ERROR check is made.
			return
			  new PSYCAL() {
				  db = Math.Abs( p1.db - p2.db ),
				  db1 = 0.0, db2 = 0.0,
				  wb = Math.Abs( p1.wb - p2.wb ),
				  rh = Math.Abs( p1.rh - p2.rh ),
				  dp = Math.Abs( p1.dp - p2.dp ),
				  hi = Math.Abs( p1.hi - p2.hi ),
				  xi = Math.Abs( p1.xi - p2.xi ),
				  xi1 = 0.0, xi2 = 0.0,
				  px = Math.Abs( p1.px - p2.px ),
				  dn = Math.Abs( p1.dn - p2.dn ),
				  mt = 0.0
			};
		}

		///	<summary>
		///  Error Handling Function
		///  </summary>
		public PSYCAL Psycal_Error( string name ) {
			double p = pf.PSY_ERROR;
			// Every field but mt gets PSY_ERROR, so a check on any of them detects failure.
			PSYCAL pn = SetData( p, p, p, p, p, p, p, p, 0 );
			 // The box is modal, so the calculation waits until it is closed; process methods that
			 // chain several cal_ calls can show one box per failed step.
			 MessageBox.Show("Out of Range ( " + name + " ) !", "PsycalApp エラー", 
							 MessageBoxButtons.OK, MessageBoxIcon.Warning);
			return pn;
		}

		///	<summary>
		///  PSC structure set
		///  </summary>
		public PSYCAL SetData( double db, double wb, double rh, double dp, double hi,
							double xi, double px, double dn, double mt ) {
			// Each call builds a new object, so results never share state.
			return
			  new PSYCAL() {
				  db = db, db1 = 0.0, db2 = 0.0,
				  wb = wb, rh = rh, dp = dp,
				  hi = hi, xi = xi, xi1 = 0.0, xi2 = 0.0,
				  px = px, dn = dn, mt = mt
			  };
		}
	}

	/// <summary>
	/// Holds six of the PSYCAL quantities as text, with no counterpart for px, dn or mt; no method
	/// here fills it.
	/// </summary>
	public class strPSY {
		public string db; public string wb; public string rh;
		public string dp; public string hi; public string xi;

		public strPSY() {
			db=wb=rh=dp=hi=xi="";
		}
	}
}
