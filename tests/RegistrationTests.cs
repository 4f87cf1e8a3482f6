/*
 * Calls each COM class's UnregisterFunction and RegisterFunction through Ui.Call, then reads that
 * class's two category keys from the registry. Unregister must leave no key, a second unregister
 * must still go through, and register must write "0" in both keys. No message box may be shown.
 */
using System;
using System.Linq;
using Microsoft.Win32;
using DorlaZa.Server.Partner.Isa.Admin;
using DorlaZa.Server.Partner.Isa.Admin.Monitoring;
using DorlaZa.Server.Partner.Isa.Admin.Util;
using DorlaZa.Server.Partner.Isa.Admin.XWallConfigService;
using Xunit;

namespace DorlaZa.Tests
{
	/// <summary>What regasm's register and unregister calls leave in the registry for each COM class.</summary>
	public class RegistrationTests
	{
		static readonly string[] Categories = { "{7DD95801-9882-11CF-9FA9-00AA006C42C4}", "{7DD95802-9882-11CF-9FA9-00AA006C42C4}" };

		/// <summary>The "0" under "@" of each safe-for-scripting/initialising category of the class, null where a key is missing.</summary>
		static string[] Marks(Type type)
		{
			return Categories.Select(category =>
			{
				// The path puts the class GUID in upper case inside braces. A missing key gives
				// null, which the unregister check expects for both categories.
				using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Classes\CLSID\{" + type.GUID.ToString().ToUpperInvariant() + @"}\Implemented Categories\" + category))
					return key == null ? null : (string) key.GetValue("@");
			}).ToArray();
		}

		[Fact]
		public void RegisterWritesTheScriptingCategoriesOfEachClassAndUnregisterRemovesThem()
		{
			Type[] types = { typeof(InterfaceController), typeof(XWallConfig), typeof(ListControl), typeof(MonitoringScreen) };
			using (Ui ui = new Ui())
			{
				foreach (Type type in types)
				{
					Ui.Call(type, "UnregisterFunction", type);
					Assert.Equal(new string[] { null, null }, Marks(type));
					// This unregister runs with the keys already gone, before the register step.
					Ui.Call(type, "UnregisterFunction", type);

					Ui.Call(type, "RegisterFunction", type);
					Assert.Equal(new[] { "0", "0" }, Marks(type));
				}
				Assert.Equal("", ui.AllMessages);
			}
		}
	}
}
