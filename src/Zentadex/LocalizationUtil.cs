/*
 * Translates message keys into display text in the current user-interface language. There are
 * eleven static tables: ten languages, each chosen by its two-letter ISO code, and a default table
 * for every other code. GetLocString(LocString) reads the calling thread's UI culture through
 * GetGUIlanguage and hands that code to the two-argument overload. That overload's switch picks a
 * table and indexes it with the key. The tables are built by static field initializers, and no
 * member writes them afterwards. Each table holds an entry for every declared LocString member,
 * and text comes back as stored, including any {0} placeholder the caller must fill.
 */
using System.Collections.Generic;
using System.Threading;

namespace Zentadex
{
    /// <summary>
    /// Has no access modifier, so it is internal to its assembly. Every member is static and the
    /// only state is the private tables, so callers use the class without creating an instance. Its
    /// public method is therefore reachable only inside the assembly.
    /// </summary>
    class LocalizationUtil
    {
        /// <summary>
        /// Keys for all the messages in the tables. A member must appear exactly once in every
        /// table. If a member is missing from the table chosen at run time, the dictionary indexer
        /// throws KeyNotFoundException. If a member is listed twice in one table, the collection
        /// initializer's Add throws during type initialization, and that surfaces as
        /// TypeInitializationException on the first use of the class. Nothing here depends on the
        /// members' underlying integer values.
        /// </summary>
        internal enum LocString
        {
            /// <summary>
            /// Maps to empty text in every table, so a lookup with this key succeeds and returns
            /// nothing visible instead of throwing.
            /// </summary>
            Unknown,
            None,
            WindowTitle,
            SimRing,
            Forward,
            NoForward,
            FOTTSearch,
            FOTTTransfer,
            ShowOTTWindow,
            HideOTTWindow,
            LyncContact,
            WorkContact,
            MobileContact,
            HomeContact,
            OtherContact,
            VoicemailContact,
            FCForward_Off,
            /// <summary>
            /// Ends with a colon in every table, whereas Forward carries a similar phrase without
            /// one. The same holds for FCForward_Simring against SimRing, so callers must pick the
            /// key that matches whether a target follows.
            /// </summary>
            FCForward_Forward,
            FCForward_Simring,
            /// <summary>
            /// Holds identical text in every table, so the chosen language never changes the result
            /// for this key.
            /// </summary>
            Software_found_header,
            NonInitialized,
            FonComfortFound,
            Busylight_Found,
            Busylight_Uninstall,
            ErrorDuplicateStart,
            ErrorUCOfficeIntegration,
            /// <summary>
            /// The text in every table contains a {0} placeholder that this class never fills. A
            /// caller passes it to string.Format: with the default table and the argument 42 the
            /// result is "Caller History for 42". Used unformatted, the braces appear literally.
            /// </summary>
            CallerHistory,
            /// <summary>
            /// This member and outgoing use lower-case names and are referenced as written. Their
            /// text begins with a lower-case letter in every table, which suits embedding them
            /// inside a longer line.
            /// </summary>
            incoming,
            outgoing,
            ConfigurationError,
            DuplicateHotkey,
            DuplicateEntry,
            UnknownError,
            /// <summary>
            /// Its text ends with a colon in every table. Any member added to the enum needs a
            /// matching entry in all eleven tables, or lookups for it throw in the languages that
            /// lack it.
            /// </summary>
            ConnectedDevices
        }

        /// <summary>
        /// Returns the two-letter ISO 639 code of the current thread's UI culture. For example,
        /// de-DE and de-AT both give "de", en-US gives "en", and zh-CN and zh-TW both give "zh".
        /// CurrentUICulture is held per thread, so on a thread whose culture differs from the UI
        /// thread's this can return a different code. The invariant culture gives "iv", which
        /// GetLocString sends to the default table.
        /// </summary>
        public static string GetGUIlanguage()
        {
            // TwoLetterISOLanguageName drops region and script, so the value can be matched
            // directly against the bare codes in GetLocString. For a language with no two-letter
            // code, .NET returns the three-letter code instead, which matches no case and selects
            // the default table.
            return Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName;
        }

        /// <summary>
        /// Looks up a key in whatever language the calling thread's UI culture names at the moment
        /// of the call. No culture or table choice is cached, so a change to CurrentUICulture
        /// affects the next lookup with nothing to reset.
        /// </summary>
        internal static string GetLocString(LocString stringToGet)
        {
            // The culture is read again on every call, so two calls made from threads with
            // different UI cultures can return different text for the same key.
            return GetLocString(stringToGet, GetGUIlanguage());
        }

        /// <summary>
        /// Chooses a table by exact match of language against ten lower-case codes, then indexes it
        /// with stringToGet. Any other value falls to the default table: region-qualified names
        /// such as "de-DE", upper case such as "DE", and null. Example: language "da" selects
        /// LocStrings_Dk, and key None yields "Ingen". Language "en" with the same key yields
        /// "None" from the default table. A LocString value outside the declared members throws
        /// KeyNotFoundException from whichever table is chosen.
        /// </summary>
        internal static string GetLocString(LocString stringToGet, string language)
        {
            string returnValue = "";
            // A switch on a string compares with ordinal equality, so culture rules and letter
            // case never widen a match. A null language matches no case label and goes to default
            // rather than throwing.
            switch (language)
            {
                // Czech text. The same table serves every culture whose code is "cs", whatever its
                // region.
                case "cs":
                    returnValue = LocStrings_Cs[stringToGet];
                    break;
                // German text. de-DE, de-AT and de-CH all reach this case, because GetGUIlanguage
                // strips the region first.
                case "de":
                    returnValue = LocStrings_De[stringToGet];
                    break;
                // The Danish code is "da", and its table is the field named LocStrings_Dk, so the
                // case label and the field name differ. Supporting a new language takes both a
                // case here and a table holding every key.
                case "da":
                    returnValue = LocStrings_Dk[stringToGet];
                    break;
                // Spanish text for every "es" culture, including Latin American regions.
                case "es":
                    returnValue = LocStrings_Es[stringToGet];
                    break;
                // Italian text for every "it" culture.
                case "it":
                    returnValue = LocStrings_It[stringToGet];
                    break;
                // Dutch text, so nl-BE and nl-NL share one table.
                case "nl":
                    returnValue = LocStrings_Nl[stringToGet];
                    break;
                // French text for every "fr" culture, whatever its region.
                case "fr":
                    returnValue = LocStrings_Fr[stringToGet];
                    break;
                // Portuguese text: pt-BR and pt-PT both reduce to "pt" and get the same strings.
                case "pt":
                    returnValue = LocStrings_Pt[stringToGet];
                    break;
                // Slovak text for culture code "sk".
                case "sk":
                    returnValue = LocStrings_Sk[stringToGet];
                    break;
                // Chinese text. Simplified and traditional cultures both reduce to "zh" and share
                // this table.
                case "zh":
                    returnValue = LocStrings_zh[stringToGet];
                    break;
                // Reached for every code not listed above, such as "en", "ja" or "pl", and for
                // null or a full culture name passed to the two-argument overload.
                default:
                    // The indexer throws KeyNotFoundException when the key is absent. With the
                    // present tables, that happens only for an enum value outside the declared
                    // members, such as (LocString)99.
                    returnValue = LocStrings_Default[stringToGet];
                    break;
            }

            return returnValue;
        }

        /// <summary>
        /// Fallback table used whenever no case in GetLocString matches, holding English text.
        /// Static field initializers run before GetLocString first reads any of these fields, so
        /// lookups always see fully built tables. Each entry is added through Dictionary.Add in
        /// source order. Entry order has no effect on lookup, which is why the other tables can
        /// list the same keys in a different order.
        /// </summary>
        private static Dictionary<LocString, string> LocStrings_Default = new Dictionary<LocString, string>()
        {
            { LocString.Unknown, "" },
            { LocString.None, "None" },
            { LocString.WindowTitle, "Phone tools for Lync/SfB - Settings" },
            { LocString.SimRing, "Simultaneously ring" },
            { LocString.Forward, "All calls forwarded to" },
            { LocString.NoForward, "Turn off call forwarding" },
            { LocString.FOTTSearch, "Search" },
            { LocString.FOTTTransfer, "Transfer" },
            { LocString.ShowOTTWindow, "Show Transfer Window" },
            { LocString.HideOTTWindow, "Hide Transfer Window" },
            { LocString.LyncContact, "Skype call" },
            { LocString.WorkContact, "Work" },
            { LocString.MobileContact, "Mobile" },
            { LocString.HomeContact, "Home" },
            { LocString.OtherContact, "Other phone" },
            { LocString.VoicemailContact, "Voicemail" },
            { LocString.FCForward_Off, "No Forwarding" },
            { LocString.FCForward_Forward, "All calls forwarded to:" },
            { LocString.FCForward_Simring, "Simultaneus Ring to:" },
            { LocString.Software_found_header, "Busylight HTTP" },
            { LocString.NonInitialized, "Communication to Lync/Skype-client cannot be initialized." },
            { LocString.Busylight_Uninstall, "Incompatible Busylight software found. Please uninstall it. The incompatible application will be terminated now." },
            { LocString.FonComfortFound, "Foncomfort is started already. Busylight will be terminated now." },
            { LocString.Busylight_Found, "Busylight is started already. Busylight will be terminated now." },
            { LocString.ErrorDuplicateStart, "Busylight application is already running in your system tray." },
            { LocString.ErrorUCOfficeIntegration, "COM interface problem with Microsoft UCOfficeIntegration. Please repair your Microsoft Office or Lync installation with a repair installation and try again." },
            { LocString.CallerHistory, "Caller History for {0}" },
            { LocString.incoming, "incoming" },
            { LocString.outgoing, "outgoing" },
            { LocString.ConfigurationError, "Configuration error" },
            { LocString.DuplicateHotkey, "Hotkey definition is duplicate." },
            { LocString.DuplicateEntry, "Duplicate entry." },
            { LocString.UnknownError, "Unknown error." },
            { LocString.ConnectedDevices, "Connected devices:" },
        };

        /// <summary>
        /// German table, chosen for any culture whose two-letter code is "de". It holds the same 34
        /// keys as the default table, with Unknown again mapped to empty text.
        /// </summary>
        private static Dictionary<LocString, string> LocStrings_De = new Dictionary<LocString, string>()
        {
            { LocString.Unknown, "" },
            { LocString.None, "Keine" },
            { LocString.WindowTitle, "Telefonie-Einstellungen" },
            { LocString.SimRing, "Gleichzeitig anrufen" },
            { LocString.Forward, "Alle Anrufe umleiten an" },
            { LocString.NoForward, "Rufumleitung deaktivieren" },
            { LocString.FOTTSearch, "Suchen" },
            { LocString.FOTTTransfer, "Verbinden" },
            { LocString.ShowOTTWindow, "Zeige Transferfenster" },
            { LocString.HideOTTWindow, "Verberge Transferfenster" },
            { LocString.LyncContact, "Skype-Anruf" },
            { LocString.WorkContact, "Geschäftlich" },
            { LocString.MobileContact, "Mobiltelefon" },
            { LocString.HomeContact, "Privat" },
            { LocString.OtherContact, "Weiteres Telefon" },
            { LocString.VoicemailContact, "Voicemail" },
            { LocString.FCForward_Off, "Keine Weiterleitung" },
            { LocString.FCForward_Forward, "Alle Anrufe weiterleiten an:" },
            { LocString.FCForward_Simring, "Gleichzeitiges Kingeln bei:" },
            { LocString.Software_found_header, "Busylight HTTP" },
            { LocString.NonInitialized, "Kommunikation kann nicht aufgebaut werden." },
            { LocString.Busylight_Uninstall, "Es wurde eine inkompatible Busylight-Software gefunden. Bitte deinstallieren Sie diese. Das inkompatible Programm wird nun beendet." },
            { LocString.FonComfortFound, "Foncomfort läuft bereits. Busylight wird daher beendet." },
            { LocString.Busylight_Found, "Busylight wurde schon gestartet." },
            { LocString.ErrorDuplicateStart, "Busylight Applikation läuft bereits in der Taskleiste." },
            { LocString.ErrorUCOfficeIntegration, "COM-Interface-Problem mit Microsoft UCOfficeIntegration. Bitte wenden Sie eine Microsoft Office oder Lync Reparaturinstallation an und versuchen es anschließend noch einmal." },
            { LocString.CallerHistory, "Anruferhistorie für {0}" },
            { LocString.incoming, "eingehend" },
            { LocString.outgoing, "ausgehend" },
            { LocString.ConfigurationError, "Konfigurationsfehler" },
            { LocString.DuplicateHotkey, "Hotkeys sind identisch." },
            { LocString.DuplicateEntry, "Doppelter Eintrag." },
            { LocString.UnknownError, "Unbekannter Fehler." },
            { LocString.ConnectedDevices, "Angeschlossene Geräte:" },
        };

        /// <summary>
        /// Czech table, listing the keys in a different order from the default table, which is
        /// harmless because lookup is by key. Some entries here, and in the French and Portuguese
        /// tables, contain an ampersand. This class returns it unchanged and leaves any meaning to
        /// the control that shows the text.
        /// </summary>
        private static Dictionary<LocString, string> LocStrings_Cs = new Dictionary<LocString, string>()
        {
            { LocString.Unknown, "" },
            { LocString.None, "Žádný" },
            { LocString.WindowTitle, "Telefon nástroje pro Lync/SfB - Vlastnosti" },
            { LocString.SimRing, "Vyzvánet soubežne" },
            { LocString.Forward, "Všechny hovory přesměrovány na" },
            { LocString.NoForward, "Vypnout presmerovávání volání" },
            { LocString.FOTTSearch, "Zjistit" },
            { LocString.FOTTTransfer, "Přenos" },
            { LocString.ShowOTTWindow, "Zobrazit &tlačítko pro  přepojení" },
            { LocString.HideOTTWindow, "Skrýt okno převodu" },
            { LocString.LyncContact, "Skype" },
            { LocString.WorkContact, "Zaměstnání" },
            { LocString.MobileContact, "Mobilní" },
            { LocString.HomeContact, "Domů" },
            { LocString.OtherContact, "Jiný telefon" },
            { LocString.VoicemailContact, "Hlasová schránka" },
            { LocString.FCForward_Off, "No spedice" },
            { LocString.FCForward_Forward, "Všechny hovory jsou přesměrovány na:" },
            { LocString.FCForward_Simring, "Současné vyzvánění na:" },
            { LocString.Software_found_header, "Busylight HTTP" },
            { LocString.NonInitialized, "Nelze inicializovat komunikaci." },
            { LocString.Busylight_Uninstall, "Nekompatibilní Busylight software k dispozici. Prosím odinstalujte. Proces bude nyní ukončena." },
            { LocString.ErrorDuplicateStart, "Busylight aplikace je již spuštěna." },
            { LocString.ErrorUCOfficeIntegration, "COM interface problem with Microsoft UCOfficeIntegration. Please repair your Microsoft Office or Lync installation with a repair installation and try again." },
            { LocString.FonComfortFound, "FonComfort aplikace je spuštěna již. Busylight bude nyní ukončena." },
            { LocString.Busylight_Found, "Busylight is started already. Busylight is already running in your system tray." },
            { LocString.CallerHistory, "Historie volajícího na {0}" },
            { LocString.incoming, "příchozí" },
            { LocString.outgoing, "odchozí" },
            { LocString.ConfigurationError, "Chyba konfigurace" },
            { LocString.DuplicateHotkey, "Klávesová zkratka definice je duplicitní." },
            { LocString.DuplicateEntry, "Duplicitní konfigurace." },
            { LocString.UnknownError, "Neznámá chyba." },
            { LocString.ConnectedDevices, "Připojená zařízení:" },
        };

        /// <summary>
        /// Danish table, reached through case "da" in GetLocString despite the Dk suffix in its
        /// name. Some values match the default English text exactly, and the lookup treats them
        /// like any other entry.
        /// </summary>
        private static Dictionary<LocString, string> LocStrings_Dk = new Dictionary<LocString, string>()
        {
            { LocString.Unknown, "" },
            { LocString.None, "Ingen" },
            { LocString.WindowTitle, "Telefon værktøjer til Lync/SfB - Properties" },
            { LocString.SimRing, "Simultaneously ring" },
            { LocString.Forward, "All calls forwarded to" },
            { LocString.NoForward, "Turn off call forwarding" },
            { LocString.FOTTSearch, "Søg" },
            { LocString.FOTTTransfer, "Overførsel" },
            { LocString.ShowOTTWindow, "Vis transfervinduet" },
            { LocString.HideOTTWindow, "Skjule transfervinduet" },
            { LocString.LyncContact, "Skype call" },
            { LocString.WorkContact, "Work" },
            { LocString.MobileContact, "Mobile" },
            { LocString.HomeContact, "Home" },
            { LocString.OtherContact, "Other number" },
            { LocString.VoicemailContact, "Voicemail" },
            { LocString.FCForward_Off, "Ingen videresendelse" },
            { LocString.FCForward_Forward, "Alle opkald viderestilles til:" },
            { LocString.FCForward_Simring, "Parallelringning på:" },
            { LocString.Software_found_header, "Busylight HTTP" },
            { LocString.NonInitialized, "Meddelelse til Lync/SfB kan ikke initialiseres." },
            { LocString.Busylight_Uninstall, "Inkompatibel software Busylight fundet. Venligst afinstallere. Processen standses nu." },
            { LocString.FonComfortFound, "FonComfort startes allerede. Busylight vil blive opsagt nu." },
            { LocString.Busylight_Found, "Busylight startes allerede. Busylight vil blive opsagt nu." },
            { LocString.ErrorDuplicateStart, "Busylight er allerede begyndt." },
            { LocString.ErrorUCOfficeIntegration, "COM interface problem with Microsoft UCOfficeIntegration. Please repair your Microsoft Office or Lync installation with a repair installation and try again." },
            { LocString.CallerHistory, "Kalderen historie for {0}" },
            { LocString.incoming, "indgående" },
            { LocString.outgoing, "udgående" },
            { LocString.ConfigurationError, "Konfigurationsfejl" },
            { LocString.DuplicateHotkey, "Genvejstast definition er identiske." },
            { LocString.DuplicateEntry, "Dublerede konfiguration." },
            { LocString.UnknownError, "Ukendt fejl." },
            { LocString.ConnectedDevices, "Tilsluttede enheder:" },
        };

        /// <summary>
        /// Spanish table, selected for code "es". The keys appear in the same order as the Czech
        /// table, and every LocString member has an entry.
        /// </summary>
        private static Dictionary<LocString, string> LocStrings_Es = new Dictionary<LocString, string>()
        {
            { LocString.Unknown, "" },
            { LocString.None, "Ninguno" },
            { LocString.WindowTitle, "Herramientas del teléfono para Lync/Skype - Propriedades" },
            { LocString.SimRing, "Llamar simultáneamente a" },
            { LocString.Forward, "Todas las llamadas reenviadas a" },
            { LocString.NoForward, "Desactivar desvío de llamadas" },
            { LocString.FOTTSearch, "Buscar" },
            { LocString.FOTTTransfer, "Transferencia" },
            { LocString.ShowOTTWindow, "Mostrar ventana de transferencia" },
            { LocString.HideOTTWindow, "Ocultar la ventana de transferencia" },
            { LocString.LyncContact, "Skype" },
            { LocString.WorkContact, "Trabajo" },
            { LocString.MobileContact, "Móvil" },
            { LocString.HomeContact, "Casa" },
            { LocString.OtherContact, "Otro teléfono" },
            { LocString.VoicemailContact, "Correo de voz" },
            { LocString.FCForward_Off, "No desvío" },
            { LocString.FCForward_Forward, "Todas las llamadas se desvían a:" },
            { LocString.FCForward_Simring, "Timbre simultáneo en:" },
            { LocString.Software_found_header, "Busylight HTTP" },
            { LocString.NonInitialized, "Comunicación de Lync/Skype no puede ser inicializada." },
            { LocString.Busylight_Uninstall, "Software incompatible Busylight encontrado. Por favor, desinstale. Proceso se detendrá ahora." },
            { LocString.ErrorDuplicateStart, "Busylight ya se ha iniciado." },
            { LocString.ErrorUCOfficeIntegration, "Problema de interfaz COM de Microsoft UCOfficeIntegration. Por favor reparar su instalación de Microsoft Office o Lync con una instalación de reparación e inténtelo de nuevo." },
            { LocString.FonComfortFound, "Aplicación FonComfort ya se ha iniciado. Busylight se dará por terminado ahora." },
            { LocString.Busylight_Found, "Aplicación Busylight ya se ha iniciado. Busylight se dará por terminado ahora." },
            { LocString.CallerHistory, "Historial de llamadas de {0}" },
            { LocString.incoming, "entrante" },
            { LocString.outgoing, "saliente" },
            { LocString.ConfigurationError, "Error de configuración" },
            { LocString.DuplicateHotkey, "Definición de tecla rápido es duplicado." },
            { LocString.DuplicateEntry, "Configuración duplicada." },
            { LocString.UnknownError, "Error desconocido." },
            { LocString.ConnectedDevices, "Dispositivos conectados:" },
        };

        /// <summary>
        /// French table, selected for code "fr". The ShowOTTWindow text begins with an ampersand,
        /// which is passed through unchanged.
        /// </summary>
        private static Dictionary<LocString, string> LocStrings_Fr = new Dictionary<LocString, string>()
        {
            { LocString.Unknown, "" },
            { LocString.None, "Aucun" },
            { LocString.WindowTitle, "Outils de téléphone pour Lync/Skype - Propriétés" },
            { LocString.SimRing, "Faire sonner simultanément" },
            { LocString.Forward, "Tous les appel acheminés à" },
            { LocString.NoForward, "Désactiver le transfert d'appel" },
            { LocString.FOTTSearch, "Trouver" },
            { LocString.FOTTTransfer, "Connecter" },
            { LocString.ShowOTTWindow, "&Ouvre la fenêtre de transfert" },
            { LocString.HideOTTWindow, "Masquer la fenêtre de transfert" },
            { LocString.LyncContact, "Skype" },
            { LocString.WorkContact, "Travail" },
            { LocString.MobileContact, "Mobile" },
            { LocString.HomeContact, "Privé" },
            { LocString.OtherContact, "Autre téléphone" },
            { LocString.VoicemailContact, "messagerie vocale" },
            { LocString.FCForward_Off, "Aucune expédition" },
            { LocString.FCForward_Forward, "Tous les appels sont renvoyés vers:" },
            { LocString.FCForward_Simring, "Sonnerie simultanée à:" },
            { LocString.Software_found_header, "Busylight HTTP" },
            { LocString.NonInitialized, "Communication à Lync/Skype ne peut pas être initialisée." },
            { LocString.Busylight_Uninstall, "Logiciel incompatible de Busylight trouvé. Veuillez désinstaller. L'application incompatible sera terminée maintenant." },
            { LocString.FonComfortFound, "FonComfort est déjà démarré. Busylight sera résilié maintenant." },
            { LocString.Busylight_Found, "Busylight est déjà démarré. Busylight est déjà en cours d'exécution dans votre barre des tâches." },
            { LocString.ErrorDuplicateStart, "Busylight est déjà démarré." },
            { LocString.ErrorUCOfficeIntegration, "Problème d'interface COM avec Microsoft UCOfficeIntegration. Réparez votre installation de Microsoft Office ou Lync avec une installation de réparation, puis réessayez." },
            { LocString.CallerHistory, "Histoire de l'appelant pour {0}" },
            { LocString.incoming, "en attente" },
            { LocString.outgoing, "sortant" },
            { LocString.ConfigurationError, "Erreur de configuration" },
            { LocString.DuplicateHotkey, "Définition de raccourci clavier est en double." },
            { LocString.DuplicateEntry, "Configuration en double." },
            { LocString.UnknownError, "Erreur inconnue." },
            { LocString.ConnectedDevices, "Appareils connectés:" },
        };

        /// <summary>
        /// Italian table, selected for code "it". It holds the full key set, so no Italian lookup
        /// for a declared key falls through or throws.
        /// </summary>
        private static Dictionary<LocString, string> LocStrings_It = new Dictionary<LocString, string>()
        {
            { LocString.Unknown, "" },
            { LocString.None, "Nessuno" },
            { LocString.WindowTitle, "Strumenti di telefono per Lync/SfB - Proprietá" },
            { LocString.SimRing, "Chiamata contemporanea" },
            { LocString.Forward, "Deviazione di chiamata" },
            { LocString.NoForward, "Disattiva Deviazione di chiamata" },
            { LocString.FOTTSearch, "Trova" },
            { LocString.FOTTTransfer, "Connetti" },
            { LocString.ShowOTTWindow, "Apri la finestra di trasferimento" },
            { LocString.HideOTTWindow, "Nascondi la finestra di trasferimento" },
            { LocString.LyncContact, "Skype" },
            { LocString.WorkContact, "Lavoro" },
            { LocString.MobileContact, "Cellulare" },
            { LocString.HomeContact, "Casa" },
            { LocString.OtherContact, "Altro telefono" },
            { LocString.VoicemailContact, "Voicemail" },
            { LocString.FCForward_Off, "Inoltro di chiamata disattivo" },
            { LocString.FCForward_Forward, "Inoltrare tutte le chiamate al:" },
            { LocString.FCForward_Simring, "Chiama simultaneamente:" },
            { LocString.Software_found_header, "Busylight HTTP" },
            { LocString.NonInitialized, "Comunicazione non può essere inizializzata." },
            { LocString.Busylight_Uninstall, "Trovato Software incompatibile con Busylight. Disinstalla l’applicazione. Il Programma incompatibile verrá chiuso." },
            { LocString.ErrorDuplicateStart, "Busylight è già avviato." },
            { LocString.ErrorUCOfficeIntegration, "Problema d'interfaccia COM con Microsoft UCOfficeIntegration. Ripristinare l'installazione di Microsoft Office o Lync con un'installazione di ripristino e riprovare." },
            { LocString.FonComfortFound, "FonComfort é già in esecuzione. Busylight verrà chiuso." },
            { LocString.Busylight_Found, "Busylight é già in esecuzione." },
            { LocString.CallerHistory, "Registro chiamate {0}" },
            { LocString.incoming, "in arrivo" },
            { LocString.outgoing, "uscente" },
            { LocString.ConfigurationError, "Errore di configurazione" },
            { LocString.DuplicateHotkey, "Definizione di tasti di scelta rapida è duplicato." },
            { LocString.DuplicateEntry, "Configurazione duplicata." },
            { LocString.UnknownError, "Errore sconosciuto." },
            { LocString.ConnectedDevices, "Dispositivi collegati:" },
        };

        /// <summary>
        /// Dutch table, selected for code "nl". Like every table here, its CallerHistory entry
        /// keeps the {0} placeholder for the caller to format.
        /// </summary>
        private static Dictionary<LocString, string> LocStrings_Nl = new Dictionary<LocString, string>()
        {
            { LocString.Unknown, "" },
            { LocString.None, "Geen" },
            { LocString.WindowTitle, "FonComfort - Instellingen" },
            { LocString.SimRing, "Simultaan bellen" },
            { LocString.Forward, "Alle oproepen doorschakelen naar" },
            { LocString.NoForward, "Oproepen doorschakelen annuleren" },
            { LocString.FOTTSearch, "Zoeken" },
            { LocString.FOTTTransfer, "Doorverbinden" },
            { LocString.ShowOTTWindow, "Doorverbindvenster tonen" },
            { LocString.HideOTTWindow, "Doorverbindvenster verbergen" },
            { LocString.LyncContact, "Skype oproep" },
            { LocString.WorkContact, "Werk" },
            { LocString.MobileContact, "Mobiel" },
            { LocString.HomeContact, "Thuis" },
            { LocString.OtherContact, "Ander telefoonnummer" },
            { LocString.VoicemailContact, "Voicemail" },
            { LocString.FCForward_Off, "Geen doorschakeling" },
            { LocString.FCForward_Forward, "Alle oproepen doorschakelen naar:" },
            { LocString.FCForward_Simring, "Simultaan bellen met:" },
            { LocString.Software_found_header, "Busylight HTTP" },
            { LocString.NonInitialized, "Mededeling kan niet worden vastgesteld." },
            { LocString.Busylight_Uninstall, "Incompatibele Busylight software gevonden. De-installeer a.u.b.. De incompatibele toepassing wordt nu beëindigd." },
            { LocString.ErrorDuplicateStart, "Busylight is reeds opgestart." },
            { LocString.ErrorUCOfficeIntegration, "COM interface probleem met Microsoft UCOfficeIntegration. Gelieve het repareren van uw installatie van het Microsoft Office- of Lync met een herstelinstallatie en probeer het opnieuw." },
            { LocString.FonComfortFound, "Foncomfort wordt al uitgevoerd. Busylight is daarom beëindigd." },
            { LocString.Busylight_Found, "Busylight is al actief." },
            { LocString.CallerHistory, "Voorgaande contacten van {0}" },
            { LocString.incoming, "inkomend" },
            { LocString.outgoing, "uitgaand" },
            { LocString.ConfigurationError, "Configuratiefout" },
            { LocString.DuplicateHotkey, "Sneltoetsen zijn identiek." },
            { LocString.DuplicateEntry, "Dubbele configuratie." },
            { LocString.UnknownError, "Onbekende Fout." },
            { LocString.ConnectedDevices, "Aangesloten apparaten:" },
        };

        /// <summary>
        /// Portuguese table, selected for code "pt", so Brazilian and European Portuguese cultures
        /// read the same entries.
        /// </summary>
        private static Dictionary<LocString, string> LocStrings_Pt = new Dictionary<LocString, string>()
        {
            { LocString.Unknown, "" },
            { LocString.None, "Nenhum" },
            { LocString.WindowTitle, "Ferramentas de telefone para Lync/Skype - Propriedades" },
            { LocString.SimRing, "Ligar simultaneamente para" },
            { LocString.Forward, "Todas chamadas desviadas para" },
            { LocString.NoForward, "Desativar encaminhamento de chamadas" },
            { LocString.FOTTSearch, "Encontrar" },
            { LocString.FOTTTransfer, "Conectar" },
            { LocString.ShowOTTWindow, "&Mostrar a janela de transferência" },
            { LocString.HideOTTWindow, "Ocultar a janela de transferência" },
            { LocString.LyncContact, "Skype" },
            { LocString.WorkContact, "Trabalho" },
            { LocString.MobileContact, "Móvel" },
            { LocString.HomeContact, "Casa" },
            { LocString.OtherContact, "outro telefone" },
            { LocString.VoicemailContact, "Correio de voz" },
            { LocString.FCForward_Off, "No encaminhamento" },
            { LocString.FCForward_Forward, "Todas as chamadas são encaminhadas para:" },
            { LocString.FCForward_Simring, "Toques simultâneos em:" },
            { LocString.Software_found_header, "Busylight HTTP" },
            { LocString.NonInitialized, "Comunicação não pode ser inicializada." },
            { LocString.Busylight_Uninstall, "Software incompatível de Busylight encontrado. Por favor, desinstale. Processo vai ser parado agora." },
            { LocString.FonComfortFound, "Aplicação FonComfort já foi iniciado. Busylight será encerrado agora." },
            { LocString.Busylight_Found, "Aplicação Busylight já foi iniciado. Busylight será encerrado agora." },
            { LocString.ErrorDuplicateStart, "Busylight já foi iniciado." },
            { LocString.ErrorUCOfficeIntegration, "Problema interface COM com Microsoft UCOfficeIntegration. Por favor, repare a instalação do Microsoft Office ou o Lync com uma instalação de reparo e tente novamente." },
            { LocString.CallerHistory, "História do chamador para {0}" },
            { LocString.incoming, "entrada" },
            { LocString.outgoing, "cessante" },
            { LocString.ConfigurationError, "Erro de configuração" },
            { LocString.DuplicateHotkey, "Definição de hotkey é duplicada." },
            { LocString.DuplicateEntry, "Configuração duplicada." },
            { LocString.UnknownError, "Erro desconhecido." },
            { LocString.ConnectedDevices, "Dispositivos conectados:" },
        };

        /// <summary>
        /// Slovak table, selected for code "sk". Several entries repeat the default English text,
        /// and a lookup returns them as stored without consulting the default table.
        /// </summary>
        private static Dictionary<LocString, string> LocStrings_Sk = new Dictionary<LocString, string>()
        {
            { LocString.Unknown, "" },
            { LocString.None, "None" },
            { LocString.WindowTitle, "Telefón nástroje pre Lync/SfB - Properties" },
            { LocString.SimRing, "Simultaneously ring" },
            { LocString.Forward, "All calls forwarded to" },
            { LocString.NoForward, "Turn off call forwarding" },
            { LocString.FOTTSearch, "Search" },
            { LocString.FOTTTransfer, "Transfer" },
            { LocString.ShowOTTWindow, "Zobraziť okno" },
            { LocString.HideOTTWindow, "Skryť okno" },
            { LocString.LyncContact, "Skype call" },
            { LocString.WorkContact, "Práce" },
            { LocString.MobileContact, "Mobilný" },
            { LocString.HomeContact, "Domov" },
            { LocString.OtherContact, "Iný telefón" },
            { LocString.VoicemailContact, "Odkazová schránka" },
            { LocString.FCForward_Off, "No špedícia" },
            { LocString.FCForward_Forward, "Všetky hovory sú presmerované na:" },
            { LocString.FCForward_Simring, "Súčasné zvonenie na:" },
            { LocString.Software_found_header, "Busylight HTTP" },
            { LocString.NonInitialized, "Oznámenie Lync/SfB sa nedá inicializovať." },
            { LocString.Busylight_Uninstall, "Nekompatibilný softvér Busylight nájdených. Prosím odinštalujte. Proces bude teraz ukončená." },
            { LocString.FonComfortFound, "FonComfort aplikácia je spustená už. Busylight bude teraz ukončená." },
            { LocString.Busylight_Found, "Busylight aplikácia je spustená už. Busylight bude teraz ukončená." },
            { LocString.ErrorDuplicateStart, "Busylight je už spustená." },
            { LocString.ErrorUCOfficeIntegration, "COM interface problem with Microsoft UCOfficeIntegration. Please repair your Microsoft Office or Lync installation with a repair installation and try again." },
            { LocString.CallerHistory, "História volajúceho na {0}" },
            { LocString.incoming, "prichádzajúce" },
            { LocString.outgoing, "odchádzajúce" },
            { LocString.ConfigurationError, "Chyba konfigurácie" },
            { LocString.DuplicateHotkey, "Hotkey definícia je duplicitné." },
            { LocString.DuplicateEntry, "Duplicitné konfigurácie." },
            { LocString.UnknownError, "Neznáma chyba." },
            { LocString.ConnectedDevices, "Pripojené zariadenia:" },
        };

        /// <summary>
        /// Chinese table, selected for code "zh", and the last of the eleven tables. Several
        /// entries hold English text and are returned as stored, because GetLocString never falls
        /// back per key, only per language code.
        /// </summary>
        private static Dictionary<LocString, string> LocStrings_zh = new Dictionary<LocString, string>()
        {
            { LocString.Unknown, "" },
            { LocString.None, "None" },
            { LocString.WindowTitle, "Busylight - 特性" },
            { LocString.SimRing, "同时拨打" },
            { LocString.Forward, "所有来电转接" },
            { LocString.NoForward, "关闭呼叫转接" },
            { LocString.FOTTSearch, "找到" },
            { LocString.FOTTTransfer, "转让" },
            { LocString.ShowOTTWindow, "显示传输窗" },
            { LocString.HideOTTWindow, "隐藏转移窗" },
            { LocString.LyncContact, "Skype call" },
            { LocString.WorkContact, "Work" },
            { LocString.MobileContact, "Mobile" },
            { LocString.HomeContact, "Home" },
            { LocString.OtherContact, "Other number" },
            { LocString.VoicemailContact, "Voicemail" },
            { LocString.FCForward_Off, "No Forwarding" },
            { LocString.FCForward_Forward, "All calls forwarded to:" },
            { LocString.FCForward_Simring, "Simultaneus Ring to:" },
            { LocString.Software_found_header, "Busylight HTTP" },
            { LocString.NonInitialized, "Communication cannot be initialized." },
            { LocString.Busylight_Uninstall, "Incompatible Busylight software found. Please uninstall. Process will be stopped now." },
            { LocString.ErrorDuplicateStart, "Busylight is already started." },
            { LocString.ErrorUCOfficeIntegration, "COM interface problem with Microsoft UCOfficeIntegration. Please repair your Microsoft Office or Lync installation with a repair installation and try again." },
            { LocString.FonComfortFound, "Foncomfort Professional is started already. Busylight will be terminated now." },
            { LocString.Busylight_Found, "Busylight is started already. Busylight is already running in your system tray." },
            { LocString.CallerHistory, "Caller History for {0}" },
            { LocString.incoming, "incoming" },
            { LocString.outgoing, "outgoing" },
            { LocString.ConfigurationError, "Configuration error" },
            { LocString.DuplicateHotkey, "Hotkey definition is duplicate." },
            { LocString.DuplicateEntry, "Duplicate entry." },
            { LocString.UnknownError, "Unknown error." },
            { LocString.ConnectedDevices, "Connected devices:" },
        };
    }
}
