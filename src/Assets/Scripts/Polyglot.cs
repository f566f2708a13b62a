/*
 * Returns UI text for a key in the current language from a two-language table, keeping the
 * language index in PlayerPrefs under "language". The index is read lazily on the first lookup, so
 * ToggleLanguage forces that read before stepping it.
 */
using System.Collections.Generic;
using UnityEngine;

public static class Polyglot {
	/// <summary>
	/// -1 means not yet read from PlayerPrefs.
	/// </summary>
	static int language = -1;

	// English, French
	static Dictionary<string, string[]> strings = new Dictionary<string, string[]> {
		{"LANG_NAME", new string[] {"ENGLISH", "FRANÇAIS"}},
		{"M_NEEDMORE", new string[] {"NEED MORE PLAYERS OR BOTS", "IL FAUT PLUS DE JOUEURS OU DE BOTS"}},
		{"M_STARTGAME", new string[] {"PRESS START!", "APPUYEZ SUR START !"}},
		{"M_BEFOREDRAWS", new string[] {"BEFORE DRAWS", "AVANT DE DÉGAINER"}},
		{"M_ALWAYSENABLED", new string[] {"ALWAYS", "TOUJOURS"}},
		{"M_DISABLED", new string[] {"NEVER", "JAMAIS"}},
		{"M_VEASY", new string[] {"VERY EASY", "TRÈS FACILE"}},
		{"M_EASY", new string[] {"EASY", "FACILE"}},
		{"M_NORMAL", new string[] {"NORMAL", "NORMAL"}},
		{"M_DIFFICULT", new string[] {"HARD", "DIFFICILE"}},
		{"M_VDIFFICULT", new string[] {"VERY HARD", "TRÈS DIFFICILE"}},
		{"M_SEQUENTIAL", new string[] {"IN ORDER", "DANS L'ORDRE"}},
		{"M_RANDOM", new string[] {"RANDOM", "ALÉATOIRE"}},
		{"Q_FASTEST", new string[] {"FASTEST", "TRÈS RAPIDE"}},
		{"Q_FAST", new string[] {"FAST", "RAPIDE"}},
		{"Q_SIMPLE", new string[] {"SIMPLE", "SIMPLE"}},
		{"Q_GOOD", new string[] {"GOOD", "BONNE"}},
		{"Q_BEAUTIFUL", new string[] {"BEAUTIFUL", "BELLE"}},
		{"Q_FANTASTIC", new string[] {"FANTASTIC", "FANTASTIQUE"}},
		{"M_ROUNDRESULTS", new string[] {"ROUND RESULTS", "RÉSULTATS DE LA MANCHE"}},
		{"M_GAMEOVER", new string[] {"GAME OVER", "FIN DE LA PARTIE"}},
		{"M_NEXTROUND", new string[] {"PRESS       FOR THE NEXT ROUND", "APPUYEZ SUR       POUR LA MANCHE SUIVANTE"}},
		{"M_QUITTOMENU", new string[] {"PRESS       TO QUIT TO THE MENU", "APPUYEZ SUR       POUR REVENIR AU MENU"}},
		{"M_PRESS", new string[] {"PRESS", "APPUYEZ"}}
	};

	public static string GetString(string key) {
		if (language == -1) {
			language = PlayerPrefs.GetInt("language", 0);
		}
		string[] s;
		// An unknown key is returned as is, so it shows on screen as raw key text.
		if (!strings.TryGetValue(key, out s)) {
			return key;
		}
		return s[language];
	}

	public static void ToggleLanguage(bool left) {
		// The language count comes from the LANG_NAME entry, so every entry needs one string per
		// language.
		int count = strings["LANG_NAME"].Length;
		GetString("LANG_NAME");
		// Left adds count - 1 instead of subtracting 1 so the sum never goes negative: with two
		// languages at index 0, (0 + 1) % 2 = 1.
		language = (language + (left ? count - 1 : 1)) % count;
		PlayerPrefs.SetInt("language", language);
	}
}
