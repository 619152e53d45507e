/*
 * Tests drive scenes through Play.Run with a text script of touches, gazes, waits and screen
 * dumps, then check the printed log and the objects left behind. The registration tests run a
 * scene twice on one data folder: the first run mails a code, and MailedCode pulls it from that
 * run's log so the second run can type it. Premium and billing tests seed player prefs through
 * DataWith, or set owned counts directly on MVRBilling.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The registration forms, the premium state and the billing demo.
public class RegisterTests
{
	/// <summary>
	/// Four touches near the screen's corners; the premium tests send them before each press of
	/// TogBought.
	/// </summary>
	const string Quadrants = "touch 10 1070\ntouch 1910 1070\ntouch 1910 10\ntouch 10 10\n";

	/// <summary>
	/// Gives a new data folder whose playerprefs.txt already holds the given tab-separated key and
	/// value lines, so a scene starts as if those prefs were saved.
	/// </summary>
	static string DataWith(string prefs)
	{
		string data = Play.NewData();
		File.WriteAllText(Path.Combine(data, "playerprefs.txt"), prefs);
		return data;
	}

	// Each key gazed until it acts, then the gaze leaves (a key types again only once gazed anew).
	static string Gaze(string keys) => string.Concat(keys.Select(k => $"look {k}\nwait 0.55\nlook Message\nframes 1\n"));

	/// <summary>
	/// Takes the digits after the mail line's "code"; if no mail line was logged the group is
	/// unmatched and its value is an empty string.
	/// </summary>
	static string MailedCode(string output) => Regex.Match(output, @"\[mail\] to \S+: code (\d+)").Groups[1].Value;

	[Fact]
	public void SideBySideFormIsTypedByGazeAndActivatesWithTheMailedCode()
	{
		// One data folder for both runs, so the second run finds the email stored by the first.
		string data = Play.NewData();
		// Del repeats while gazed (AutoRepeat): it takes back both "k" and "q".
		string output = Play.Run("RegistroSBS", "look Email\nwait 1.1\n" + Gaze("ab@c.dekq")
			+ "look Del\nwait 1.05\nlook Submit\nwait 1.1\nscreen\nwait 0.6\nscreen\n", data);
		Assert.Contains("[screen] Conectando...\n", output);
		Assert.Contains("[mail] to ab@c.de: code ", output);
		// After the connecting message, the sent-mail notice is followed by the GoNext and
		// Activate screens.
		Assert.EndsWith("[screen] Se ha enviado un email a la dirección indicada.\n[screen] GoNext\n[screen] Activate\n", output);
		Assert.Null(GameObject.Find("Email"));
		Assert.Null(GameObject.Find("Submit"));

		// The code is typed by gazing its digits, then Activate is held long enough to act.
		output = Play.Run("RegistroSBS", "look Code\nwait 1.1\n" + Gaze(MailedCode(output)) + "look Activate\nwait 1.6\nscreen\nwait 1\n", data);
		Assert.Contains("[screen] Registro correcto.\n", output);
		Assert.True(output.IndexOf("[scene] Menu\n") > output.IndexOf("Registro correcto."));
	}

	[Fact]
	public void FlatFormTakesTheEmailBoxAndTheTouchedCode()
	{
		string data = Play.NewData();
		// A touch on the field opens the keyboard, which takes the email.
		string output = Play.Run("RegistroNOSBS", "touch 960 600\ntype keyboard sea@reef.org\npress Submit\nwait 0.6\npress GoNext\n", data);
		Assert.Contains("[keyboard] open\n", output);
		Assert.Contains("[mail] to sea@reef.org: code ", output);
		Assert.Contains("[scene] Menu\n", output);

		// The opening wait lets the stored email's check at start finish before the code is typed.
		output = Play.Run("RegistroNOSBS", $"wait 0.6\ntype Code {MailedCode(output)}\npress Activate\nwait 0.6\nscreen\nwait 1\n", data);
		Assert.Contains("[screen] Registro correcto.\n", output);
		Assert.Contains("[scene] Menu\n", output);
		// The registered flag is static, so it is read after the run has ended.
		Assert.True(MVRRegister.IsRegistered);
	}

	[Fact]
	public void EachRegisterStateShowsItsMessage()
	{
		string data = Play.NewData();
		// Submits with no email, then a malformed one, then a valid one; then activates with no
		// code, and then with a wrong one.
		string output = Play.Run("RegistroNOSBS", "press Submit\nscreen\ntype Email diver@reef\npress Submit\nscreen\n"
			+ "type Email diver@reef.org\npress Submit\nwait 0.6\npress Activate\nscreen\ntype Code 0\npress Activate\nwait 0.6\nscreen\n", data);
		Assert.Contains("[screen] Debes indicar un email", output);
		Assert.Contains("[screen] Email no válido", output);
		Assert.Contains("[screen] Debes indicar un código", output);
		Assert.Contains("[screen] Código no válido", output);
		Assert.True(output.IndexOf("Debes indicar un email") < output.IndexOf("Email no válido"));

		// The stored email is verified again at start: still inactive.
		output = Play.Run("RegistroNOSBS", "screen\nwait 0.6\nscreen\n", data);
		Assert.Contains("[screen] Conectando...\n", output);
		Assert.EndsWith("[screen] Cuenata inactiva. Revise su correo electrónico.\n[screen] GoNext\n[screen] Activate\n", output);

		// With the registered pref already saved, RegistroSBS goes straight to Menu.
		Assert.StartsWith("[scene] RegistroSBS\nSystem language: es\n[scene] Menu\n", Play.Run("RegistroSBS", "frames 1\n", DataWith("_mvr_register_registered_\t1\n")));
	}

	[Fact]
	public void PremiumStateReachesItsListenersAndActivers()
	{
		Assert.Contains("Sin acceso a contenido premium\n", Play.Run("DemoBilling", ""));
		Assert.Contains("Contenido premium desbloqueado!\n", Play.Run("DemoBilling", "", DataWith("_mvr_register_premium_\t1\n")));

		Assert.Contains("PREMIUM!\n", Play.Run("Menu", "", DataWith("_mvr_register_premium_\t1\n")));
		Assert.NotNull(GameObject.Find("PremiumBadge"));
		// Without premium, the badge is absent; each press of TogBought switches it, so two
		// presses leave it hidden.
		Play.Run("Menu", "");
		Assert.Null(GameObject.Find("PremiumBadge"));
		Play.Run("Menu", Quadrants + "press TogBought\n");
		Assert.NotNull(GameObject.Find("PremiumBadge"));
		Play.Run("Menu", Quadrants + "press TogBought\npress TogBought\n");
		Assert.Null(GameObject.Find("PremiumBadge"));
	}

	[Fact]
	public void DemoBillingLogsTheStoreAnswersAndShowsTheCount()
	{
		// The first click tries a purchase that is not paid; the second restores purchases.
		string output = Play.Run("DemoBilling", "screen\nclick 480 80\nwait 1.1\nclick 1440 80\nwait 1.1\n");
		Assert.Contains("[screen] Item com.test.item1 count: 0\n", output);
		Assert.Contains("[store] purchase com.test.item1: not paid\n[error] Item purchase failed: com.test.item1\n", output);
		Assert.Contains("[store] restore: nothing owned\nItems restored ok\n", output);
		// Owned counts set here outlive the run, so finally sets the count back to zero for other
		// tests.
		try {
			MVRBilling.SetOwnedForTest("com.test.item1", 2);
			Assert.EndsWith("[screen] Item com.test.item1 count: 2\n", Play.Run("DemoBilling", "click 1440 80\nwait 1.1\nscreen\n"));
		}
		finally { MVRBilling.SetOwnedForTest("com.test.item1", 0); }
	}
}
