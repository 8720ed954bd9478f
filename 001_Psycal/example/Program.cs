using System;
using System.Globalization;
using Psycal;

namespace PsycalExample
{
	/// <summary>
	/// Psycal example: one state point from a pair of name=value arguments,
	/// e.g. db=26 rh=50 (unit=0 kcal/kg, 1 Wh/kg, 2 kJ/kg; po in hPa).
	/// </summary>
	class Program
	{
		static void Main(string[] args)
		{
			strPSY cps = new strPSY();
			int unit = 0;
			double po = new PsycalFunction().Get_PO();
			foreach (string arg in args)
			{
				string[] kv = arg.Split(new char[] { '=' }, 2);
				string value = kv.Length > 1 ? kv[1] : "";
				switch (kv[0])
				{
					case "db": cps.db = value; break;
					case "wb": cps.wb = value; break;
					case "rh": cps.rh = value; break;
					case "dp": cps.dp = value; break;
					case "hi": cps.hi = value; break;
					case "xi": cps.xi = value; break;
					case "unit": unit = int.Parse(value); break;
					case "po": po = double.Parse(value, CultureInfo.InvariantCulture); break;
					default:
						Console.Error.WriteLine("usage: Example.exe name=value name=value [unit=0|1|2] [po=1013.25]  (names: db wb rh dp hi xi)");
						Environment.Exit(2);
						break;
				}
			}

			PsycalApp.PSYCAL p = new PsycalCalc(unit).Cal_PsycalPoint(cps, po);

			Console.WriteLine("db  = {0}", p.db);
			Console.WriteLine("db1 = {0}", p.db1);
			Console.WriteLine("db2 = {0}", p.db2);
			Console.WriteLine("wb  = {0}", p.wb);
			Console.WriteLine("rh  = {0}", p.rh);
			Console.WriteLine("dp  = {0}", p.dp);
			Console.WriteLine("hi  = {0}", p.hi);
			Console.WriteLine("xi  = {0}", p.xi);
			Console.WriteLine("xi1 = {0}", p.xi1);
			Console.WriteLine("xi2 = {0}", p.xi2);
			Console.WriteLine("px  = {0}", p.px);
			Console.WriteLine("dn  = {0}", p.dn);
			Console.WriteLine("mt  = {0}", p.mt);
		}
	}
}
