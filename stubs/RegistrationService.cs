// Stand-in for the registration web service: accounts live in a file in the data folder; a new address gets an
// activation code drawn at random and "mailed" (printed); the right code activates the account.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public enum RegistrationAnswer { EmailSent, Inactive, Active, InvalidCode, UnknownEmail }

public static class RegistrationService
{
	static string FilePath => Path.Combine(Application.persistentDataPath, "accounts.txt");

	static Dictionary<string, string[]> Accounts() => File.Exists(FilePath)
		? File.ReadAllLines(FilePath).Select(l => l.Split('\t')).Where(p => p.Length == 3).ToDictionary(p => p[0], p => p)
		: new Dictionary<string, string[]>();

	static void Store(Dictionary<string, string[]> accounts) => File.WriteAllLines(FilePath, accounts.Values.Select(p => string.Join("\t", p)));

	/// <summary>Answers a moment later: EmailSent for a new address (and mails its code), else Inactive or Active.</summary>
	public static void Verify(string email, Action<RegistrationAnswer> answer) => Engine.Later(0.5f, () => {
		var accounts = Accounts();
		if (!accounts.TryGetValue(email, out var account)) {
			string code = new System.Random().Next(1000, 10000).ToString();
			accounts[email] = new[] { email, code, "0" };
			Store(accounts);
			Engine.Out.WriteLine($"[mail] to {email}: code {code}");
			answer(RegistrationAnswer.EmailSent);
		} else answer(account[2] == "1" ? RegistrationAnswer.Active : RegistrationAnswer.Inactive);
	});

	public static void Activate(string email, string code, Action<RegistrationAnswer> answer) => Engine.Later(0.5f, () => {
		var accounts = Accounts();
		if (!accounts.TryGetValue(email, out var account)) { answer(RegistrationAnswer.UnknownEmail); return; }
		if (account[1] != code.Trim()) { answer(RegistrationAnswer.InvalidCode); return; }
		account[2] = "1";
		Store(accounts);
		answer(RegistrationAnswer.Active);
	});
}
