using System;
using System.Collections;
using System.Configuration.Install;
using System.IO;
using System.Reflection;
using Xunit;

namespace KW.Tests
{
	/// <summary>The installer step rewrites the host of kw.config's client URLs.</summary>
	public class InstallerTests
	{
		// One copy of the site's assembly in a bin folder, with kw.config beside that folder.
		private static readonly string Site = Path.Combine(Path.GetTempPath(), "kw-install-tests");
		private static Type installerType;

		public InstallerTests()
		{
			string sBuilt = Path.Combine(SiteFixture.Root, "src", "KMobile");
			if (installerType == null)
			{
				Directory.CreateDirectory(Path.Combine(Site, "bin"));
				File.Copy(Path.Combine(sBuilt, "bin", "KMobile.dll"), Path.Combine(Site, "bin", "KMobile.dll"), true);
				installerType = Assembly.LoadFrom(Path.Combine(Site, "bin", "KMobile.dll")).GetType("kw.Installer");
			}
			File.Copy(Path.Combine(sBuilt, "kw.config"), Path.Combine(Site, "kw.config"), true);
		}

		private static void Install(params string[] asArgs)
		{
			Installer installer = (Installer)Activator.CreateInstance(installerType);
			installer.Context = new InstallContext(null, asArgs);
			installer.Install(new Hashtable());
		}

		[Fact]
		public void LocalhostInEachClientUrlBecomesTheGivenHost()
		{
			// Mono's InstallContext keeps a leading '/' in the key, so the parameter is given bare.
			Install("KW_CONFIG=//Phone-Gateway/");

			string sConfig = File.ReadAllText(Path.Combine(Site, "kw.config"));
			Assert.Contains("url=\"tcp://phone-gateway:8085/CConfig\"", sConfig);
			Assert.Contains("url=\"tcp://phone-gateway:8085/CKazaaApp\"", sConfig);
			Assert.DoesNotContain("localhost", sConfig);
		}

		[Fact]
		public void NoParameterOrNoKwConfigIsRefused()
		{
			Assert.Throws<InstallException>(() => Install());
			File.Delete(Path.Combine(Site, "kw.config"));
			Assert.Throws<InstallException>(() => Install("KW_CONFIG=host"));
		}
	}
}
