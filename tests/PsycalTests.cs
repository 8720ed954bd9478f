/*
 * xUnit tests of the psychrometric library: state points from any pair of dry bulb, wet bulb,
 * humidity, dew point, enthalpy and absolute humidity, then coil, heating, humidifying and mixing
 * processes, single-property formulas and the text-field entry path. Most tests share one
 * PsycalApp in unit 0 (kcal/kg) at 1013.25 hPa, build reference states with cal_DBRH and check
 * other calls against them. Error paths run under Ui.Drive, which closes the message boxes the
 * library opens and returns their texts.
 */
using System;
using Psycal;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Checked against published moist-air values at 1013.25 hPa: 26 ℃ and 50 % give xi 0.0105 kg/kg,
	/// wb 18.7 ℃, dp 14.8 ℃ and hi 12.64 kcal/kg (52.9 kJ/kg).
	/// </summary>
	public class PsycalTests
	{
		const double Po = 1013.25;
		readonly PsycalApp app = new PsycalApp(0);
		readonly PsycalFunction pf = new PsycalFunction();

		/// <summary>
		/// Empty strings mark unset fields, and the text-entry tests expect one or three set fields
		/// to be refused.
		/// </summary>
		static strPSY Fields(string db = "", string wb = "", string rh = "", string dp = "", string hi = "", string xi = "")
		{
			return new strPSY { db = db, wb = wb, rh = rh, dp = dp, hi = hi, xi = xi };
		}

		/// <summary>
		/// Only db and xi are compared, because with the pressure those two fix the state, and xi
		/// gets a fixed 0.00005 kg/kg bound.
		/// </summary>
		static void AssertState(PsycalApp.PSYCAL p, double db, double xi, double tolerance = 0.01)
		{
			Assert.Equal(db, p.db, tolerance);
			Assert.Equal(xi, p.xi, 0.00005);
		}

		[Fact]
		public void StatePointFromTwoTextFields()
		{
			PsycalApp.PSYCAL p = new PsycalCalc(0).Cal_PsycalPoint(Fields(db: "26", rh: "50"), Po);

			Assert.Equal(0.0105, p.xi, 0.0001);
			Assert.Equal(18.7, p.wb, 0.05);
			Assert.Equal(14.8, p.dp, 0.05);
			Assert.Equal(12.64, p.hi, 0.01);
		}

		[Fact]
		public void StatePointFromEveryPairOfValuesGivesTheSameState()
		{
			// Each other pair of the reference state's own properties must lead back to 26 ℃ and
			// the same xi.
			PsycalApp.PSYCAL s = app.cal_DBRH(26, 50, Po);

			AssertState(app.cal_DBWB(s.db, s.wb, Po), 26, s.xi);
			AssertState(app.cal_DBDP(s.db, s.dp, Po), 26, s.xi);
			AssertState(app.cal_DBH(s.db, s.hi, Po), 26, s.xi);
			AssertState(app.cal_DBX(s.db, s.xi, Po), 26, s.xi);
			AssertState(app.cal_WBRH(s.wb, s.rh, Po), 26, s.xi);
			AssertState(app.cal_WBDP(s.wb, s.dp, Po), 26, s.xi);
			// This pair gets a looser 0.05 ℃, because lines of constant wet bulb and constant
			// enthalpy run nearly parallel, so small errors move db a lot.
			AssertState(app.cal_WBH(s.wb, s.hi, Po), 26, s.xi, 0.05);
			AssertState(app.cal_WBX(s.wb, s.xi, Po), 26, s.xi);
			AssertState(app.cal_RHDP(s.rh, s.dp, Po), 26, s.xi);
			AssertState(app.cal_RHH(s.rh, s.hi, Po), 26, s.xi);
			AssertState(app.cal_RHX(s.rh, s.xi, Po), 26, s.xi);
			AssertState(app.cal_DPH(s.dp, s.hi, Po), 26, s.xi);
			AssertState(app.cal_HX(s.hi, s.xi, Po), 26, s.xi);
		}

		[Fact]
		public void EnthalpyInAnotherUnitGivesBackTheSameState()
		{
			// Unit 1 is Wh/kg: 52.9 kJ/kg divided by 3.6 gives about 14.69, the value asserted
			// below.
			var wh = new PsycalApp(1);
			PsycalApp.PSYCAL s = wh.cal_DBRH(26, 50, Po);

			PsycalApp.PSYCAL p = wh.cal_DBH(26, s.hi, Po);

			Assert.Equal(50, p.rh, 0.01);
			Assert.Equal(s.xi, p.xi, 0.000001);
			Assert.Equal(14.69, p.hi, 0.01);
		}

		[Fact]
		public void CoolingCoilSupplyPointsKeepTheirSensibleHeatFactor()
		{
			PsycalApp.PSYCAL room = app.cal_DBRH(26, 50, Po);
			// The sensible part is heating p at its own xi up to the room dry bulb, and the total
			// is room.hi - p.hi, so shf is their ratio.
			Func<PsycalApp.PSYCAL, double> shf = p => (pf.Entalpy(room.db, p.xi, 0) - p.hi) / (room.hi - p.hi);

			// With 0 as the last argument, mt is expected to equal db, and the 0.95 argument shows
			// up as the 95 % supply humidity.
			PsycalApp.PSYCAL sa = app.cal_SHF(room, 0.8, 0.95, 0, Po, 0);
			Assert.Equal(95, sa.rh, 0.01);
			Assert.Equal(0.8, shf(sa), 0.01);
			Assert.Equal(sa.db, sa.mt);

			PsycalApp.PSYCAL qty = app.cal_SHF_AirQtyTh(room, 0.8, 0.95, 3000, 1000, Po);
			// A load of 3000 over an air quantity of 1000 lowers hi by 3000 / (1000 × PSY_DN).
			Assert.Equal(room.hi - 3000 / (1000 * pf.PSY_DN), qty.hi, 0.0001);
			Assert.Equal(0.8, shf(qty), 0.01);

			PsycalApp.PSYCAL fixedSa = app.cal_SHF_FixedSaTemp(room, 0.8, 16, Po);
			Assert.Equal(16, fixedSa.db, 0.0001);
			Assert.Equal(0.8, shf(fixedSa), 0.01);

			// The supply xi is held at sa.xi while the SHF must still come out at 0.8.
			PsycalApp.PSYCAL off = app.cal_SHF_FixedOffTemp(room, sa.xi, 0.8, 0.95, Po);
			Assert.Equal(sa.xi, off.xi, 0.000001);
			Assert.Equal(0.8, shf(off), 0.01);
		}

		[Fact]
		public void CoolingCoilBelowItsSupplyLimitGivesTheLimitPoint()
		{
			PsycalApp.PSYCAL room = app.cal_DBRH(26, 50, Po);

			// With 20 as the last argument, the expected point is marked by PSY_ERROR in db, mt
			// carries 20, and hi equals cal_Limit_Satemp's.
			PsycalApp.PSYCAL p = app.cal_SHF(room, 0.8, 0.95, 99, Po, 20);

			Assert.Equal(pf.PSY_ERROR, p.db);
			Assert.Equal(20, p.mt, 0.0001);
			Assert.Equal(app.cal_Limit_Satemp(room.xi, room.hi, 0.8, 20, Po).hi, p.hi);
		}

		[Fact]
		public void CoilOnPointLiesOnTheLineOfTheTwoPoints()
		{
			PsycalApp.PSYCAL coil = app.cal_DBRH(16, 90, Po);
			PsycalApp.PSYCAL room = app.cal_DBRH(26, 50, Po);
			// This is zero when p's hi and xi lie at the same fraction of the way from coil to
			// room, that is, on the straight line between them.
			Func<PsycalApp.PSYCAL, double> along = p => (p.hi - coil.hi) / (room.hi - coil.hi) - (p.xi - coil.xi) / (room.xi - coil.xi);

			PsycalApp.PSYCAL dh = app.cal_SHFOnPointDh(coil, room, 1.0, Po);
			Assert.Equal(room.hi - 1.0, dh.hi, 0.0001);
			Assert.Equal(0, along(dh), 0.01);

			PsycalApp.PSYCAL th = app.cal_SHFOnPointQtyTh(coil, room, 1000, 2000, Po);
			// This uses the coil point's own density coil.dn, not the fixed PSY_DN used in the SHF
			// test.
			Assert.Equal(room.hi - 2000 / (1000 * coil.dn), th.hi, 0.0001);
			Assert.Equal(0, along(th), 0.01);

			PsycalApp.PSYCAL dt = app.cal_SHFOnPointDt(coil, room, 2, Po);
			// A step of 2 moves the dry bulb from the room's 26 to 24 ℃.
			Assert.Equal(24, dt.db, 0.0001);
			Assert.Equal(0, along(dt), 0.01);
		}

		[Fact]
		public void HeatingAndHumidifying()
		{
			PsycalApp.PSYCAL p = app.cal_DBRH(10, 50, Po);

			// Sensible heating by 12 keeps xi and gives 10 + 12 = 22 ℃.
			AssertState(app.cal_Heat_Temp(p, 12, Po), 22, p.xi);

			PsycalApp.PSYCAL air = app.cal_Heat_Air(p, 6000, 1000, 1.0, Po);
			Assert.Equal(p.hi + 6000 / (1000 * pf.PSY_DN), air.hi, 0.0001);
			Assert.Equal(p.xi, air.xi, 0.000001);

			// Adds 4 to hi with ratio 0.5: heating the start moisture to hum.db accounts for +2,
			// and added moisture brings the rest.
			PsycalApp.PSYCAL hum = app.cal_Heat_Hum(p, 0.5, 4, Po);
			Assert.Equal(p.hi + 4, hum.hi, 0.0001);
			Assert.Equal(p.hi + 2, pf.Entalpy(hum.db, p.xi, 0), 0.0001);
			Assert.True(hum.xi > p.xi);
		}

		[Fact]
		public void MixingWeighsTheFirstStreamByTheRatio()
		{
			PsycalApp.PSYCAL oa = app.cal_DBRH(33, 60, Po);
			PsycalApp.PSYCAL room = app.cal_DBRH(26, 50, Po);

			PsycalApp.PSYCAL mix = app.cal_Mix(oa, room, 3, Po);

			// Ratio 3 weighs the first stream 3 to 1, giving (room + 3 × oa) / 4, and ratio 0 must
			// hand back the second argument itself.
			Assert.Equal((room.xi + 3 * oa.xi) / 4, mix.xi, 0.000001);
			Assert.Equal((room.hi + 3 * oa.hi) / 4, mix.hi, 0.0001);
			Assert.Same(room, app.cal_Mix(oa, room, 0, Po));
		}

		[Fact]
		public void DifferenceAndReset()
		{
			PsycalApp.PSYCAL a = app.cal_DBRH(26, 50, Po);
			PsycalApp.PSYCAL b = app.cal_DBRH(33, 60, Po);

			PsycalApp.PSYCAL d = app.cal_Dlt(a, b);
			// The result is b minus a field by field: 33 - 26 = 7 and 60 - 50 = 10.
			Assert.Equal(7, d.db, 0.000001);
			Assert.Equal(10, d.rh, 0.000001);
			Assert.Equal(b.hi - a.hi, d.hi, 0.000001);

			PsycalApp.PSYCAL z = new PsycalCalc(0).Cal_Initia(b);
			Assert.All(new[] { z.db, z.wb, z.rh, z.dp, z.hi, z.xi, z.px, z.dn, z.mt }, v => Assert.Equal(0.0, v));
		}

		[Fact]
		public void HeatAirFanAndDuctFormulas()
		{
			// An air quantity of 1200 and an enthalpy step of 5 give 6000, and the next two calls
			// invert that product.
			Assert.Equal(6000, app.cal_TH_GDh(1200, 5));
			Assert.Equal(1200, app.cal_AIR_KcalDh(6000, 5));
			Assert.Equal(5, app.cal_H_KcalG(6000, 1200));
			Assert.Equal(1, app.cal_FanLoad(3672, 50), 12);
			Assert.Equal(12, app.cal_Udx(4, 3));
			Assert.Equal(0.75, app.cal_Udh(4, 3));
		}

		[Fact]
		public void MoistAirPropertiesAndUnits()
		{
			// These are saturation pressures in hPa, and 2.599 at -10 ℃ is the value over ice.
			Assert.Equal(33.63, pf.Vpre(26), 0.01);
			Assert.Equal(2.599, pf.Vpre(-10), 0.005);
			double pr = pf.Vp_dbrh(26, 50);
			double xi = pf.Abs_p(pr, Po);
			Assert.Equal(0.0105, xi, 0.0001);
			Assert.Equal(0.9 * pf.Vpre(50), pf.Vp_dbrh(50, 90), 9);
			Assert.Equal(pr, pf.Vp_xi(xi, Po), 9);
			Assert.Equal(50, pf.Hum_db(26, pr), 9);
			Assert.Equal(14.78, pf.Dew_t(pr), 0.02);
			Assert.Equal(26, pf.Dew_prh(pr, 50), 6);
			double wb = pf.Wb_dbxi(26, xi, Po);
			Assert.Equal(18.71, wb, 0.02);
			// Each property goes back through its inverse to return the input, using the
			// water-side functions at 26 ℃ and the ice-side ones at -5 ℃.
			Assert.Equal(xi, pf.Ab_dww(26, wb, Po), 6);
			Assert.Equal(26, pf.Db_xiwbw(xi, wb, Po), 4);
			double wbIce = pf.Wb_dbxi(-5, 0.0015, Po);
			Assert.Equal(0.0015, pf.Ab_dwi(-5, wbIce, Po), 6);
			Assert.Equal(-5, pf.Db_xiwbi(0.0015, wbIce, Po), 4);

			Assert.Equal(0.8620, pf.Svol(26, xi, Po), 0.0005);
			Assert.Equal(1 / pf.Svol(26, xi, Po), pf.Spedn(26, xi, Po), 9);
			// For dry air at 20 ℃, the density 1.2041 kg/m³ and the volume 0.8305 m³/kg are
			// reciprocals.
			Assert.Equal(1.2041, pf.DryAir_Spedn(20, Po), 0.0001);
			Assert.Equal(0.8305, pf.DryAir_Svol(20, Po), 0.0001);
			Assert.Equal(26, pf.Db_vxi(pf.Svol(26, xi, Po), xi, Po), 9);
			Assert.Equal(xi, pf.Ab_vdb(pf.Svol(26, xi, Po), 26, Po), 9);

			Assert.Equal(52.9, pf.Entalpy(26, xi, 2), 0.1);
			Assert.Equal(14.69, pf.Entalpy(26, xi, 1), 0.01);
			Assert.Equal(xi, pf.Ab_hidb(pf.Entalpy(26, xi, 1), 26, 1), 9);
			Assert.Equal(26, pf.Db_hixi(pf.Entalpy(26, xi, 0), xi, 0), 9);
			Assert.Equal(2501, pf.Steam_Entalpy(0, 2), 9);

			// Codes 0 and 1 give the calorie and watt factors, while 2 and any other code give
			// 1.0, but CALWKJ gives 0 for an unknown code.
			Assert.Equal(pf.PSY_CALORIE, pf.SetUnitChange(0));
			Assert.Equal(pf.PSY_WATT, pf.SetUnitChange(1));
			Assert.Equal(1.0, pf.SetUnitChange(2));
			Assert.Equal(1.0, pf.SetUnitChange(7));
			Assert.Equal(1 / pf.PSY_CALORIE, pf.CALWKJ(2));
			Assert.Equal(0, pf.CALWKJ(7));
			Assert.Equal(1013.25, pf.Get_PO());
		}

		[Fact]
		public void TextFieldsNeedExactlyOnePairInRange()
		{
			var calc = new PsycalCalc(0);
			PsycalApp.PSYCAL p = null;
			Func<strPSY, System.Collections.Generic.List<string>> point = f => Ui.Drive(() => p = calc.Cal_PsycalPoint(f, Po));

			Assert.Equal(new[] { "Input data shall be a pare of item !" }, point(Fields(db: "26")));
			Assert.Equal(0.0, p.db);
			Assert.Equal(new[] { "Input data shall be a pare of item !" }, point(Fields(db: "26", rh: "50", wb: "20")));
			Assert.Equal(0.0, p.xi);

			// An out-of-range value shows a message and sets all eight properties to 999, while a
			// refused pair earlier left them 0.
			Assert.Equal(new[] { "Over Range or No Available Error !" }, point(Fields(db: "120", rh: "50")));
			Assert.All(new[] { p.db, p.wb, p.rh, p.dp, p.hi, p.xi, p.px, p.dn }, v => Assert.Equal(999.0, v));
			// A dew point of 10 ℃ already fixes xi near 0.0076, so pairing it with 0.008 cannot be
			// solved.
			Assert.Equal(new[] { "Over Range or No Available Error !" }, point(Fields(dp: "10", xi: "0.008")));
			Assert.Equal(999.0, p.xi);
		}

		[Fact]
		public void ImpossibleValuePairsGivePsycalError()
		{
			PsycalApp.PSYCAL p = null;

			// A wet bulb above the dry bulb is impossible, and the message names cal_DBWB.
			Assert.Equal(new[] { "Out of Range (  cal_DBWB  ) !" }, Ui.Drive(() => p = app.cal_DBWB(20, 25, Po)));

			Assert.Equal(999.0, p.db);
			Assert.Equal(0.0, p.mt);
		}
	}
}
