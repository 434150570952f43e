/*
 * Keeps the interface language and translates French text into English, German or Spanish at run
 * time. The static constructor fills a dictionary keyed by exact French text with three
 * translations each. Set picks the language index and culture, and Translate, Format and Plural
 * read that index on every call, so the French literals used elsewhere serve both as lookup keys
 * and as the fallback text. An installer can leave a language code in the current user's registry
 * through SaveInstallerLanguage, and TakeInstallerLanguage reads it once and removes it. An
 * unknown code resolves to the system UI language, or to English when that language is not one of
 * the four.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Microsoft.Win32;

namespace PressePapiersPlus {
    // Traductions et langue de l'interface. Le français reste la langue de référence : c'est lui qui
    // est écrit dans le code, donc toute chaîne absente du tableau est simplement affichée en français.
    internal static class Localizer {
        /// <summary>
        /// Registry path under HKEY_CURRENT_USER shared by SaveInstallerLanguage and
        /// TakeInstallerLanguage; the value named by RegInstallerLang holds one of the codes in
        /// Codes.
        /// </summary>
        private const string RegKey = @"Software\PressePapiersPlus";
        private const string RegInstallerLang = "LangueInstalleur";

        /// <summary>
        /// A code's position in this array is the language index used throughout, so it must match
        /// the order of Names, the order of the culture names in Set, and the order of French plus
        /// the three columns passed to A.
        /// </summary>
        public static readonly string[] Codes = { "fr", "en", "de", "es" };
        /// <summary>
        /// Each name is written in its own language and has no row in Table, so the list reads the
        /// same whatever language is active.
        /// </summary>
        public static readonly string[] Names = { "Français", "English", "Deutsch", "Español" };

        /// <summary>
        /// Starts as French to agree with index 0, and Set updates Lang, Culture and index
        /// together. Assigning Lang or Culture directly does not change what Translate returns,
        /// because Translate reads only index.
        /// </summary>
        public static string Lang = "fr";
        /// <summary>
        /// Set replaces this with the culture matching the chosen language, or with the invariant
        /// culture if that culture cannot be created.
        /// </summary>
        public static CultureInfo Culture = new CultureInfo("fr-FR");

        /// <summary>
        /// Only Set changes it. Translate subtracts one from it to pick a column of Table, so 0
        /// means no lookup at all.
        /// </summary>
        private static int index; // 0 = français, 1 = anglais, 2 = allemand, 3 = espagnol
        /// <summary>
        /// Keyed by the exact French text with the default case-sensitive comparer. Only A fills
        /// it, from the static constructor, which runs before any member of the class is used.
        /// </summary>
        private static readonly Dictionary<string, string[]> Table = new Dictionary<string, string[]>();

        // Choix de la langue. Un code inconnu laisse place à la langue du système.
        public static void Set(string code) {
            // A null or unknown code, such as "it", gives -1 here.
            int i = Array.IndexOf(Codes, code);
            // Detect always returns a member of Codes, so the second lookup yields a valid index.
            // For example, a system language of "de" gives 2, and any language outside the list
            // gives "en", which is 1.
            if (i < 0) { code = Detect(); i = Array.IndexOf(Codes, code); }
            // index and Lang are replaced together so that Translate and Lang agree. Strings
            // already returned by Translate are not updated by this change.
            index = i;
            Lang = code;
            // Matched to Codes by position: i = 1 ("en") picks en-GB, and i = 3 picks es-ES.
            string[] cultures = { "fr-FR", "en-GB", "de-DE", "es-ES" };
            // If this culture cannot be created on the system, the invariant culture is used, so a
            // missing culture does not stop the language change.
            try { Culture = new CultureInfo(cultures[i]); }
            catch { Culture = CultureInfo.InvariantCulture; }
        }

        // Langue du système, à défaut l'anglais pour tout ce qui ne couvre pas les quatre langues.
        public static string Detect() {
            // Only the language part counts: a UI culture of fr-CA or de-AT gives "fr" or "de",
            // which match the table whatever the region.
            string c = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            // Languages such as "it" or "ja" are not in Codes, so "en" is returned; the result is
            // always one of the four codes.
            return Array.IndexOf(Codes, c) < 0 ? "en" : c;
        }

        public static int IndexOf(string code) {
            // Gives a code's position in Codes and Names.
            int i = Array.IndexOf(Codes, code);
            // Like Set, an unknown or null code falls back to the detected system language, so the
            // result is always between 0 and 3.
            return i >= 0 ? i : Array.IndexOf(Codes, Detect());
        }

        // Traduction d'une chaîne française. Une chaîne absente du tableau reste en français.
        public static string Translate(string fr) {
            // French is the source text, so index 0 skips the lookup. A null string is returned as
            // is, rather than used as a dictionary key, which would throw.
            if (index == 0 || fr == null) return fr;
            string[] other;
            // The column is index − 1 because French has no column: English (index 1) reads
            // other[0] and Spanish (index 3) reads other[2]. A French string with no row, or with
            // a null translation, comes back unchanged. The match is on the exact text, including
            // punctuation, ellipsis characters and spaces.
            return Table.TryGetValue(fr, out other) && other[index - 1] != null ? other[index - 1] : fr;
        }

        /// <summary>
        /// Translation happens before formatting, so the key is the French pattern with its
        /// placeholders, not the filled-in text. args must cover every placeholder of the
        /// translated pattern, or string.Format throws a FormatException.
        /// </summary>
        public static string Format(string fr, params object[] args) { return string.Format(Translate(fr), args); }

        // N caractère(s) / N ligne(s) / N px : choix du singulier ou du pluriel selon N.
        public static string Plural(int n, string frSingular, string frPlural) {
            // The chosen form is looked up in the table, so both forms need their own entry.
            return string.Format(Translate(n > 1 ? frPlural : frSingular), n);
        }

        // Langue choisie dans l'installeur, mémorisée dans le registre pour être reprise au lancement.
        public static void SaveInstallerLanguage(string code) {
            // CreateSubKey opens the key, or creates it under the current user. Any failure, such
            // as a null code rejected by SetValue, is ignored, and the caller carries on without a
            // saved language.
            try { using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RegKey)) key.SetValue(RegInstallerLang, code); }
            catch { }
        }
        /// <summary>
        /// One-shot read of the language left by the installer: the value is deleted as it is read,
        /// so a later call returns null.
        /// </summary>
        public static string TakeInstallerLanguage() {
            try {
                // Opened writable (second argument true) because the value is deleted afterwards.
                // On a read-only key, DeleteValue would throw and the method would return null.
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RegKey, true)) {
                    // No key means nothing was ever saved under this path.
                    if (key == null) return null;
                    // The as cast yields null for a missing value and for a value of another
                    // registry type, such as a DWORD, which is then left in place.
                    string v = key.GetValue(RegInstallerLang) as string;
                    // Deletion comes before validation, so an unknown code such as "it" is removed
                    // but still returns null. The false argument avoids an exception if the value
                    // is already gone.
                    if (v != null) key.DeleteValue(RegInstallerLang, false);
                    // Only one of the four codes is returned. With a null v, Array.IndexOf gives
                    // -1, so the result is null.
                    return Array.IndexOf(Codes, v) >= 0 ? v : null;
                }
            }
            catch { return null; }
        }

        /// <summary>
        /// Stores the three translations in the column order en, de, es, matching index − 1 in
        /// Translate. The indexer replaces an existing key, so a duplicate French string keeps its
        /// last translations instead of throwing as Add would. Any column may be null, in which
        /// case that language falls back to French.
        /// </summary>
        private static void A(string fr, string en, string de, string es) { Table[fr] = new[] { en, de, es }; }

        // ----- Traductions -----------------------------------------------------------------------
        static Localizer() {
            // Fenêtre du presse-papiers
            A("Presse-papiers", "Clipboard", "Zwischenablage", "Portapapeles");
            A("Épinglés", "Pinned", "Angeheftet", "Fijados");
            A("Récents", "Recent", "Zuletzt", "Recientes");
            A("Réglages", "Settings", "Einstellungen", "Configuración");
            // This is a separate key from "Réglages": the trailing ellipsis character is part of
            // the exact text Translate matches, so each variant needs its own row.
            A("Réglages…", "Settings…", "Einstellungen…", "Configuración…");
            // Patterns keep their placeholders in every column. Through Format, Format("Réglages –
            // {0}", x) in German gives "Einstellungen – x".
            A("Réglages – {0}", "Settings – {0}", "Einstellungen – {0}", "Configuración – {0}");
            A("Annuler", "Cancel", "Abbrechen", "Cancelar");
            A("Enregistrer", "Save", "Speichern", "Guardar");
            A("Fermer", "Close", "Schließen", "Cerrar");
            A("Ouvrir", "Open", "Öffnen", "Abrir");
            A("Activé", "On", "Ein", "Activado");
            A("Désactivé", "Off", "Aus", "Desactivado");
            // Rows whose English text equals the French are still needed for their German and
            // Spanish columns.
            A("Image", "Image", "Bild", "Imagen");
            A("Image {0} × {1}", "Image {0} × {1}", "Bild {0} × {1}", "Imagen {0} × {1}");
            A("(espaces)", "(spaces)", "(Leerzeichen)", "(espacios)");
            A("{0} version {1}", "{0} version {1}", "{0} Version {1}", "{0} versión {1}");
            // État de la fenêtre d'accueil
            A("Historique du presse-papiers", "Clipboard history", "Zwischenablage-Verlauf", "Historial del portapapeles");
            A("{0} est prêt", "{0} is ready", "{0} ist bereit", "{0} está listo");
            A("Ouvrez l'historique avec {0} ou en cliquant sur l'icône. Clic droit pour le menu et les réglages.",
              "Open the history with {0} or by clicking the icon. Right-click for the menu and settings.",
              "Öffnen Sie den Verlauf mit {0} oder per Klick auf das Symbol. Rechtsklick für Menü und Einstellungen.",
              "Abra el historial con {0} o haciendo clic en el icono. Clic derecho para el menú y la configuración.");
            A("Ouvrez l'historique en cliquant sur l'icône. Clic droit pour le menu et les réglages.",
              "Open the history by clicking the icon. Right-click for the menu and settings.",
              "Öffnen Sie den Verlauf per Klick auf das Symbol. Rechtsklick für Menü und Einstellungen.",
              "Abra el historial haciendo clic en el icono. Clic derecho para el menú y la configuración.");
            // Two placeholders: Format must receive both arguments, or string.Format throws. Each
            // translation puts them where its own grammar needs them.
            A("Le raccourci {0} est aussi utilisé par une autre application : {1} le prend en charge en priorité. Vous pouvez en choisir un autre dans les réglages.",
              "The shortcut {0} is also used by another application: {1} takes priority. You can choose another one in the settings.",
              "Die Tastenkombination {0} wird auch von einer anderen Anwendung verwendet: {1} hat Vorrang. Sie können in den Einstellungen eine andere wählen.",
              "El atajo {0} también lo usa otra aplicación: {1} tiene prioridad. Puede elegir otro en la configuración.");
            A("Impossible d'activer le raccourci {0}. Choisissez-en un autre dans les réglages.",
              "Unable to enable the shortcut {0}. Please choose another one in the settings.",
              "Die Tastenkombination {0} kann nicht aktiviert werden. Bitte wählen Sie in den Einstellungen eine andere.",
              "No se puede activar el atajo {0}. Elija otro en la configuración.");
            A("Raccourci {0} indisponible – le changer…", "Shortcut {0} unavailable – change it…", "Tastenkombination {0} nicht verfügbar – ändern…", "Atajo {0} no disponible – cambiarlo…");
            A("Impossible d'accéder au presse-papiers, veuillez réessayer.",
              "Unable to access the clipboard, please try again.",
              "Kein Zugriff auf die Zwischenablage, bitte erneut versuchen.",
              "No se puede acceder al portapapeles, inténtelo de nuevo.");
            // The leading space is part of the key and of every translation, so the text can be
            // appended directly to another string.
            A(" (capture suspendue)", " (capture paused)", " (Erfassung pausiert)", " (captura en pausa)");
            A("Aucun élément épinglé", "No pinned items", "Keine angehefteten Einträge", "Ningún elemento fijado");
            A("L'historique est vide", "The history is empty", "Der Verlauf ist leer", "El historial está vacío");
            A("Supprimer définitivement cet élément épinglé ?", "Permanently delete this pinned item?", "Diesen angehefteten Eintrag endgültig löschen?", "¿Eliminar definitivamente este elemento fijado?");
            // Menu de l'icône
            A("Ouvrir l'historique", "Open history", "Verlauf öffnen", "Abrir el historial");
            A("Reprendre la capture", "Resume capture", "Erfassung fortsetzen", "Reanudar la captura");
            A("Suspendre la capture", "Pause capture", "Erfassung pausieren", "Pausar la captura");
            A("Effacer l'historique", "Clear history", "Verlauf löschen", "Borrar el historial");
            A("Quitter", "Exit", "Beenden", "Salir");
            // Barre latérale et bas de fenêtre
            A("Remonter (survol, clic ou molette)", "Scroll up (hover, click or wheel)", "Nach oben (Zeigen, Klicken oder Mausrad)", "Subir (pasar el ratón, clic o rueda)");
            A("Descendre (survol, clic ou molette)", "Scroll down (hover, click or wheel)", "Nach unten (Zeigen, Klicken oder Mausrad)", "Bajar (pasar el ratón, clic o rueda)");
            A("Effacer l'historique (les épinglés sont conservés)", "Clear history (pinned items are kept)", "Verlauf löschen (angeheftete Einträge bleiben erhalten)", "Borrar el historial (los elementos fijados se conservan)");
            A("Entrée : coller  ·  Ctrl + P : épingler  ·  Suppr : supprimer  ·  Échap : fermer",
              "Enter: paste  ·  Ctrl + P: pin  ·  Del: delete  ·  Esc: close",
              "Eingabe: einfügen  ·  Strg + P: anheften  ·  Entf: löschen  ·  Esc: schließen",
              "Intro: pegar  ·  Ctrl + P: fijar  ·  Supr: eliminar  ·  Esc: cerrar");
            A("Fermer (Échap)", "Close (Esc)", "Schließen (Esc)", "Cerrar (Esc)");
            A("Rechercher dans l'historique", "Search history", "Verlauf durchsuchen", "Buscar en el historial");
            // Tuiles
            A("Coller", "Paste", "Einfügen", "Pegar");
            A("Copier uniquement", "Copy only", "Nur kopieren", "Solo copiar");
            A("Épingler", "Pin", "Anheften", "Fijar");
            A("Désépingler", "Unpin", "Lösen", "Desfijar");
            A("Renommer…", "Rename…", "Umbenennen…", "Cambiar nombre…");
            A("Supprimer", "Delete", "Löschen", "Eliminar");
            A("Renommer l'élément", "Rename item", "Eintrag umbenennen", "Cambiar el nombre del elemento");
            A("Nom affiché (laisser vide pour afficher le contenu) :",
              "Display name (leave empty to show the content):",
              "Anzeigename (leer lassen, um den Inhalt anzuzeigen):",
              "Nombre mostrado (déjelo vacío para mostrar el contenido):");
            // États vides et recherche
            A("Votre historique est vide", "Your history is empty", "Ihr Verlauf ist leer", "Su historial está vacío");
            A("Copiez du texte ou une image (Ctrl + C) pour le retrouver ici.", "Copy text or an image (Ctrl + C) to find it here.", "Kopieren Sie Text oder ein Bild (Strg + C), um es hier wiederzufinden.", "Copie un texto o una imagen (Ctrl + C) para encontrarlo aquí.");
            A("Aucun résultat", "No results", "Keine Ergebnisse", "Sin resultados");
            A("Aucun élément ne contient « {0} ».", "No item contains “{0}”.", "Kein Eintrag enthält „{0}“.", "Ningún elemento contiene «{0}».");
            // Temps relatifs et compteurs
            A("{0} caractère", "{0} character", "{0} Zeichen", "{0} carácter");
            // German uses the same text as the singular row, but both rows must exist because
            // Plural looks up whichever form it chose.
            A("{0} caractères", "{0} characters", "{0} Zeichen", "{0} caracteres");
            A("{0} ligne", "{0} line", "{0} Zeile", "{0} línea");
            A("{0} lignes", "{0} lines", "{0} Zeilen", "{0} líneas");
            // The text is the same in every column, so the result equals the French whichever
            // language is active.
            A("{0} px", "{0} px", "{0} px", "{0} px");
            A("à l'instant", "just now", "gerade eben", "ahora mismo");
            A("il y a {0} min", "{0} min ago", "vor {0} Min.", "hace {0} min");
            A("il y a {0} h", "{0} h ago", "vor {0} Std.", "hace {0} h");
            // {0} is inserted exactly as the caller formats it; nothing here formats times or
            // dates.
            A("hier à {0}", "yesterday at {0}", "gestern um {0}", "ayer a las {0}");
            A("le {0}", "on {0}", "am {0}", "el {0}");
            A("Épinglé {0}", "Pinned {0}", "Angeheftet {0}", "Fijado {0}");
            // Effacement par période
            A("Aujourd'hui", "Today", "Heute", "Hoy");
            A("Les 7 derniers jours", "Last 7 days", "Letzte 7 Tage", "Últimos 7 días");
            A("Les 30 derniers jours", "Last 30 days", "Letzte 30 Tage", "Últimos 30 días");
            A("Tout l'historique", "All history", "Gesamter Verlauf", "Todo el historial");
            A("Effacer (les épinglés sont conservés)", "Clear (pinned items are kept)", "Löschen (angeheftete bleiben erhalten)", "Borrar (los fijados se conservan)");
            A("Aucun élément à effacer pour cette période.", "Nothing to clear for this period.", "Für diesen Zeitraum gibt es nichts zu löschen.", "No hay nada que borrar en este periodo.");
            // Two placeholders, with {1} first in the French text. Plural passes only n and would
            // throw on {1}, so these two rows go through Format, with the caller choosing the
            // singular or plural row. For example, the arguments (3, "Today") with the next row in
            // English give "Today: clear 3 items?".
            A("{1} : effacer {0} élément ?", "{1}: clear {0} item?", "{1}: {0} Eintrag löschen?", "{1}: ¿borrar {0} elemento?");
            A("{1} : effacer {0} éléments ?", "{1}: clear {0} items?", "{1}: {0} Einträge löschen?", "{1}: ¿borrar {0} elementos?");
            A("Les éléments épinglés sont conservés.", "Pinned items are kept.", "Angeheftete Einträge bleiben erhalten.", "Los elementos fijados se conservan.");
            // Onglet Général
            A("Général", "General", "Allgemein", "General");
            A("Gérer…", "Manage…", "Verwalten…", "Administrar…");
            A("Lancer au démarrage de Windows", "Launch at Windows startup", "Mit Windows starten", "Iniciar con Windows");
            A("Activé par défaut, réglable dans Paramètres › Applications › Démarrage",
              "On by default, adjustable in Settings › Apps › Startup",
              "Standardmäßig aktiv, anpassbar unter Einstellungen › Apps › Autostart",
              "Activado por defecto, ajustable en Configuración › Aplicaciones › Inicio");
            A("Démarre automatiquement à l'ouverture de votre session", "Starts automatically when you sign in", "Startet automatisch bei der Anmeldung", "Se inicia automáticamente al iniciar sesión");
            A("Raccourci d'ouverture", "Open shortcut", "Tastenkombination zum Öffnen", "Atajo para abrir");
            A("Cliquez puis tapez la combinaison (Retour arrière : aucun)",
              "Click, then press the key combination (Backspace: none)",
              "Klicken und die Tastenkombination drücken (Rücktaste: keine)",
              "Haga clic y pulse la combinación (Retroceso: ninguno)");
            A("Ce raccourci est aussi utilisé par une autre application : {0} le prend en charge en priorité.",
              "This shortcut is also used by another application: {0} takes priority.",
              "Diese Tastenkombination wird auch von einer anderen Anwendung verwendet: {0} hat Vorrang.",
              "Este atajo también lo usa otra aplicación: {0} tiene prioridad.");
            A("Impossible d'activer ce raccourci. Choisissez-en un autre.",
              "Unable to enable this shortcut. Please choose another one.",
              "Diese Tastenkombination kann nicht aktiviert werden. Bitte wählen Sie eine andere.",
              "No se puede activar este atajo. Elija otro.");
            A("Appuyez sur la combinaison…", "Press the key combination…", "Tastenkombination drücken…", "Pulse la combinación…");
            A("Coller automatiquement", "Paste automatically", "Automatisch einfügen", "Pegar automáticamente");
            A("Colle l'élément choisi dans l'application où vous étiez",
              "Pastes the chosen item into the application you were using",
              "Fügt den gewählten Eintrag in die zuvor aktive Anwendung ein",
              "Pega el elemento elegido en la aplicación en la que estaba");
            // Onglet Historique
            A("Historique", "History", "Verlauf", "Historial");
            A("Éléments conservés", "Items kept", "Gespeicherte Einträge", "Elementos conservados");
            A("Nombre maximum d'éléments récents (les épinglés ne comptent pas)",
              "Maximum number of recent items (pinned items don't count)",
              "Maximale Anzahl der letzten Einträge (angeheftete zählen nicht)",
              "Número máximo de elementos recientes (los fijados no cuentan)");
            A("Éléments visibles dans le menu de l'icône", "Items visible in the icon menu", "Sichtbare Einträge im Symbolmenü", "Elementos visibles en el menú del icono");
            A("Au-delà, flèches ▲ ▼ pour faire défiler (survol, clic ou molette)",
              "Beyond that, ▲ ▼ arrows to scroll (hover, click or wheel)",
              "Darüber hinaus Pfeile ▲ ▼ zum Blättern (Zeigen, Klicken oder Mausrad)",
              "Más allá, flechas ▲ ▼ para desplazarse (ratón, clic o rueda)");
            A("Enregistrer les images", "Save images", "Bilder speichern", "Guardar imágenes");
            A("Captures d'écran et images copiées", "Screenshots and copied images", "Screenshots und kopierte Bilder", "Capturas de pantalla e imágenes copiadas");
            A("Conserver l'historique au redémarrage", "Keep history after restart", "Verlauf nach Neustart behalten", "Conservar el historial al reiniciar");
            A("Désactivé : seuls les éléments épinglés sont gardés",
              "Off: only pinned items are kept",
              "Aus: nur angeheftete Einträge bleiben erhalten",
              "Desactivado: solo se conservan los elementos fijados");
            A("Ignorer les mots de passe", "Ignore passwords", "Passwörter ignorieren", "Ignorar contraseñas");
            A("Respecte KeePass, Bitwarden, 1Password… (contenu marqué « privé »)",
              "Respects KeePass, Bitwarden, 1Password… (content marked “private”)",
              "Berücksichtigt KeePass, Bitwarden, 1Password… (als „privat“ markierte Inhalte)",
              "Respeta KeePass, Bitwarden, 1Password… (contenido marcado como «privado»)");
            // Onglet Apparence
            A("Apparence", "Appearance", "Darstellung", "Apariencia");
            A("Système", "System", "System", "Sistema");
            A("Clair", "Light", "Hell", "Claro");
            A("Sombre", "Dark", "Dunkel", "Oscuro");
            A("Thème", "Theme", "Design", "Tema");
            A("Suit par défaut le mode clair / sombre de Windows",
              "Follows Windows light / dark mode by default",
              "Folgt standardmäßig dem hellen / dunklen Modus von Windows",
              "Sigue por defecto el modo claro / oscuro de Windows");
            A("Langue", "Language", "Sprache", "Idioma");
            A("Langue des menus et des fenêtres", "Language of menus and windows", "Sprache der Menüs und Fenster", "Idioma de los menús y ventanas");
            // Onglet Données
            A("Données", "Data", "Daten", "Datos");
            A("Effacer…", "Clear…", "Löschen…", "Borrar…");
            A("Aujourd'hui, 7 jours, 30 jours ou tout — les épinglés sont conservés",
              "Today, 7 days, 30 days or all — pinned items are kept",
              "Heute, 7 Tage, 30 Tage oder alles – angeheftete bleiben erhalten",
              "Hoy, 7 días, 30 días o todo: los fijados se conservan");
            A("Dossier des données", "Data folder", "Datenordner", "Carpeta de datos");
            A("Historique chiffré (DPAPI) : lisible uniquement par votre session Windows",
              "Encrypted history (DPAPI): readable only by your Windows account",
              "Verschlüsselter Verlauf (DPAPI): nur für Ihr Windows-Konto lesbar",
              "Historial cifrado (DPAPI): solo legible por su cuenta de Windows");
            // Noms de touches
            A("Aucun", "None", "Keine", "Ninguno");
            // Key names are translated too. Even "Ctrl", which is unchanged in three columns,
            // needs its row for the German "Strg".
            A("Maj", "Shift", "Umschalt", "Mayús");
            A("Ctrl", "Ctrl", "Strg", "Ctrl");
            A("Espace", "Space", "Leertaste", "Espacio");
            A("Inser", "Insert", "Einfg", "Insert");
            A("Pavé {0}", "Num {0}", "Num {0}", "Num {0}");
            // Désinstalleur
            A("Désinstaller {0} ?", "Uninstall {0}?", "{0} deinstallieren?", "¿Desinstalar {0}?");
            A("La désinstallation nécessite les droits administrateur pour ce dossier :",
              "Uninstalling requires administrator rights for this folder:",
              "Die Deinstallation erfordert Administratorrechte für diesen Ordner:",
              "La desinstalación requiere derechos de administrador para esta carpeta:");
            A("Supprimer aussi l'historique, les éléments épinglés et les réglages ?",
              "Also delete the history, pinned items and settings?",
              "Auch Verlauf, angeheftete Einträge und Einstellungen löschen?",
              "¿Eliminar también el historial, los elementos fijados y la configuración?");
            A("Choisissez « Non » si vous comptez réinstaller l'outil plus tard.",
              "Choose “No” if you plan to reinstall the tool later.",
              "Wählen Sie „Nein“, wenn Sie das Programm später erneut installieren möchten.",
              "Elija «No» si piensa volver a instalar la herramienta más adelante.");
            A("{0} a été désinstallé.", "{0} has been uninstalled.", "{0} wurde deinstalliert.", "{0} se ha desinstalado.");
            // Installeur
            A("Installation de {0}", "{0} Setup", "{0} – Installation", "Instalación de {0}");
            A("Version {0}  ·  Historique du presse-papiers pour Windows 11",
              "Version {0}  ·  Clipboard history for Windows 11",
              "Version {0}  ·  Zwischenablage-Verlauf für Windows 11",
              "Versión {0}  ·  Historial del portapapeles para Windows 11");
            A("Dossier d'installation", "Installation folder", "Installationsordner", "Carpeta de instalación");
            A("Parcourir…", "Browse…", "Durchsuchen…", "Examinar…");
            // Format needs both arguments: in the text, {0} is the installed version and {1} the
            // version being installed.
            A("Version {0} installée : elle sera mise à jour vers la {1} (historique et épinglés conservés).",
              "Version {0} is installed: it will be updated to {1} (history and pinned items kept).",
              "Version {0} ist installiert: Sie wird auf {1} aktualisiert (Verlauf und angeheftete Einträge bleiben erhalten).",
              "La versión {0} está instalada: se actualizará a la {1} (se conservan el historial y los fijados).");
            A("La version {0} est déjà installée : elle sera réinstallée (historique et épinglés conservés).",
              "Version {0} is already installed: it will be reinstalled (history and pinned items kept).",
              "Version {0} ist bereits installiert: Sie wird neu installiert (Verlauf und angeheftete Einträge bleiben erhalten).",
              "La versión {0} ya está instalada: se reinstalará (se conservan el historial y los fijados).");
            // {0} and {1} keep the same roles as in the update message above.
            A("Attention : la version installée ({0}) est plus récente que celle-ci ({1}). Continuer revient à revenir en arrière.",
              "Warning: the installed version ({0}) is newer than this one ({1}). Continuing will downgrade it.",
              "Achtung: Die installierte Version ({0}) ist neuer als diese ({1}). Beim Fortfahren wird ein Downgrade durchgeführt.",
              "Atención: la versión instalada ({0}) es más reciente que esta ({1}). Continuar supone volver a una versión anterior.");
            A("Installé pour {0} uniquement. Un dossier protégé (Program Files) demandera les droits administrateur.",
              "Installed for {0} only. A protected folder (Program Files) will require administrator rights.",
              "Nur für {0} installiert. Ein geschützter Ordner (Program Files) erfordert Administratorrechte.",
              "Instalado solo para {0}. Una carpeta protegida (Program Files) requerirá derechos de administrador.");
            A("Options", "Options", "Optionen", "Opciones");
            A("Ajouter un raccourci dans le menu Démarrer", "Add a Start menu shortcut", "Verknüpfung im Startmenü hinzufügen", "Añadir un acceso directo en el menú Inicio");
            A("Ajouter un raccourci sur le Bureau", "Add a desktop shortcut", "Verknüpfung auf dem Desktop hinzufügen", "Añadir un acceso directo en el escritorio");
            A("Lancer {0} à la fin de l'installation", "Launch {0} when setup finishes", "{0} nach der Installation starten", "Iniciar {0} al finalizar la instalación");
            A("Installer", "Install", "Installieren", "Instalar");
            A("Mettre à jour", "Update", "Aktualisieren", "Actualizar");
            A("Réinstaller", "Reinstall", "Neu installieren", "Reinstalar");
            A("Rétrograder", "Downgrade", "Downgrade", "Volver atrás");
            A("Choisir le dossier d'installation", "Choose the installation folder", "Installationsordner wählen", "Elegir la carpeta de instalación");
            A("Choisir ce dossier", "Select this folder", "Diesen Ordner wählen", "Seleccionar esta carpeta");
            // The C# literal doubles each backslash, so the displayed and matched text holds a
            // single one; a key written the same way elsewhere finds this row.
            A("Indiquez un chemin complet, par exemple C:\\Outils\\PressePapiersPlus.",
              "Enter a full path, for example C:\\Tools\\PressePapiersPlus.",
              "Geben Sie einen vollständigen Pfad an, z. B. C:\\Tools\\PressePapiersPlus.",
              "Indique una ruta completa, por ejemplo C:\\Herramientas\\PressePapiersPlus.");
            A("Ce chemin n'est pas valide.", "This path is not valid.", "Dieser Pfad ist ungültig.", "Esta ruta no es válida.");
            A("Mise à jour en cours…", "Updating…", "Wird aktualisiert…", "Actualizando…");
            A("Installation en cours…", "Installing…", "Wird installiert…", "Instalando…");
            A("Autorisation administrateur demandée…", "Requesting administrator permission…", "Administratorberechtigung wird angefordert…", "Solicitando permiso de administrador…");
            // Each language uses its own quotation marks around {0}, so the marks belong in the
            // pattern, not in the argument.
            A("L'installation dans « {0} » a échoué.", "Installation to “{0}” failed.", "Die Installation in „{0}“ ist fehlgeschlagen.", "La instalación en «{0}» ha fallado.");
            A("Droits administrateur refusés. Choisissez un dossier de votre profil, par exemple le dossier proposé par défaut.",
              "Administrator rights denied. Choose a folder in your profile, such as the default one.",
              "Administratorrechte verweigert. Wählen Sie einen Ordner in Ihrem Profil, z. B. den vorgeschlagenen.",
              "Derechos de administrador denegados. Elija una carpeta de su perfil, por ejemplo la propuesta por defecto.");
            A("Le programme à installer est absent de l'installeur.", "The program to install is missing from the installer.", "Das zu installierende Programm fehlt im Installationsprogramm.", "Falta en el instalador el programa que se debe instalar.");
            A("Impossible d'écrire {0}", "Unable to write {0}", "{0} kann nicht geschrieben werden", "No se puede escribir {0}");
            A("{0} {1} est installé dans :", "{0} {1} is installed in:", "{0} {1} ist installiert in:", "{0} {1} está instalado en:");
            A("{0} {1} est à jour dans :", "{0} {1} is up to date in:", "{0} {1} ist aktuell in:", "{0} {1} está actualizado en:");
            A("Il est déjà lancé : son icône se trouve près de l'horloge (flèche ^ si besoin).",
              "It is already running: its icon is near the clock (^ arrow if needed).",
              "Es läuft bereits: Das Symbol befindet sich neben der Uhr (ggf. Pfeil ^).",
              "Ya está en marcha: su icono está junto al reloj (flecha ^ si es necesario).");
            A("Lancez-le depuis le menu Démarrer ou depuis le dossier d'installation.",
              "Launch it from the Start menu or from the installation folder.",
              "Starten Sie es über das Startmenü oder den Installationsordner.",
              "Inícielo desde el menú Inicio o desde la carpeta de instalación.");
            A("Ouverture de l'historique : {0}.", "Open the history with: {0}.", "Verlauf öffnen mit: {0}.", "Abrir el historial con: {0}.");
            A("Mise à jour terminée", "Update complete", "Aktualisierung abgeschlossen", "Actualización completada");
            A("Installation terminée", "Installation complete", "Installation abgeschlossen", "Instalación completada");
        }
    }
}
