/*
 * Reads name=value arguments into a strPSY record, a unit code and a pressure, passes them to
 * PsycalCalc.Cal_PsycalPoint and prints each public field of the returned PSYCAL by reflection.
 * The pressure starts from Get_PO, and a po argument replaces it. Any unknown name prints the
 * usage line and exits with code 2.
 */
using System;
using System.Globalization;
using System.Reflection;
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
				// Splitting at most once keeps any later '=' in the value, and an argument with no
				// '=' gets an empty value.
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
					// Invariant culture makes "1013.25" read the same under any locale, while unit
					// is parsed with the current culture.
					case "po": po = double.Parse(value, CultureInfo.InvariantCulture); break;
					default:
						Console.Error.WriteLine("usage: Example.exe name=value name=value [unit=0|1|2] [po=1013.25]  (names: db wb rh dp hi xi)");
						Environment.Exit(2);
						break;
				}
			}

			PsycalApp.PSYCAL p = new PsycalCalc(unit).Cal_PsycalPoint(cps, po);

			foreach (FieldInfo field in typeof(PsycalApp.PSYCAL).GetFields())
			{
				Console.WriteLine("{0,-3} = {1}", field.Name, field.GetValue(p));
			}
		}
	}
}
