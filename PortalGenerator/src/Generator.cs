/*
 * Builds a SharePoint project portal from a VMXT XML process definition and a semicolon-separated
 * project plan file. Run performs three steps in a fixed order. First it parses the XML and the
 * plan into static fields. Then it adds the main web under the parent site. Finally it fills that
 * web with lists, site columns, one subweb per product group holding the template documents, task
 * and plan items, and two web parts. Each step logs its own failure and returns false, so Run
 * stops at the first failing step, and an optional progress indicator is moved from 2 up to 100
 * along the way. Log lines from UIListener are re-raised to outside listeners through the static
 * LogMessageReceived event.
 */
using System;
using System.Xml;
using System.IO;
using System.Diagnostics;
using Microsoft.SharePoint;
using System.Collections.Generic;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using Microsoft.SharePoint.WebPartPages;
using CollabXTWebParts;
using Logging;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.WebControls;

namespace PortalGenerator
{
    /// <summary>
    /// The members Run reaches are static and share the fields below, so parsed data stays in place
    /// after a run until the next Run overwrites it. The instance methods near the end also read
    /// _parms and so depend on a Run having set it.
    /// </summary>
    public class Generator
    {
        public delegate void LogMessageReceivedHandler(string message, string category);

        /// <summary>
        /// Every log line of a run, as UIListener passes it on, with its category.
        /// </summary>
        public static event LogMessageReceivedHandler LogMessageReceived;

        /// <summary>
        /// Runs once, before Generator is first used, and hooks UIListener for good. Each message
        /// is then forwarded to whatever handlers are attached to LogMessageReceived at that
        /// moment, so handlers added later still receive later messages.
        /// </summary>
        static Generator()
        {
            UIListener.LogMessageReceived += delegate(string message, string category)
            {
                // The event is copied to a local before the null test, so a handler removed on
                // another thread between the test and the call cannot lead to invoking null.
                LogMessageReceivedHandler handler = LogMessageReceived;
                if (handler != null)
                    handler(message, category);
            };
        }

        /// <summary>
        /// Set at the start of each Run and read by every step and path helper, including
        /// ReadProduktTemplateFile, so none of them can work before Run has been called.
        /// </summary>
        static private GeneratorParams _parms;
        /// <summary>
        /// Maps each Entscheidungspunkt id attribute to its Name text. It is read first because
        /// Ablaufentscheidungspunkte and products translate their EntscheidungspunktRef links
        /// through this map.
        /// </summary>
        private static Dictionary<string, string> _entscheidungsPunkte;
        /// <summary>
        /// Decision-point sequence entries. After ReadAblaufEntscheidungspunkte's second pass,
        /// their Nachfolger lists hold names rather than ids, which is what the Nachfolger choice
        /// column needs.
        /// </summary>
        private static List<AblaufEntscheidungspunkt> _ablaufESPData;
        /// <summary>
        /// Groups keyed by Produktgruppe id, each with a Produkte dictionary keyed by product id.
        /// BuildProjectPortal writes SPInternalUrl back into these same Produkt objects, and the
        /// task loop later reads it through Aktivitaet.Produkt.
        /// </summary>
        private static Dictionary<string, ProduktGruppe> _produktGruppen;
        private static List<ErzeugendeAbhaengigkeit> _abhaengigkeiten;
        /// <summary>
        /// Product ids that are targets of generating dependencies starting at the product named
        /// Projekthandbuch. It is only queried with Contains, so an id that appears twice does no
        /// harm.
        /// </summary>
        private static List<string> _projektHandbuchZuProdukte;
        private static List<Aktivitaet> _aktivitaeten;
        /// <summary>
        /// Plan rows in file order. The build step stores each non-milestone row's SPAufgabeID here
        /// before the Projektplan list is filled from the same objects.
        /// </summary>
        private static List<ProjektplanItem> _projektPlan;
        /// <summary>
        /// Both counters grow while reading and serve as divisors for the progress bands in
        /// BuildProjectPortal. Run zeroes them, so a second run does not add onto the first.
        /// </summary>
        private static int _totalNumberOfProducts;
        private static int _totalNumberOfProjectPlanItems;

        /// <summary>
        /// Reading, creating and building run in this order because each is a precondition for the
        /// next: the build opens the web the create step made and fills it from the fields the read
        /// step set. A failed step has already logged its error, so Run just returns without
        /// touching progress again. A null progress is accepted and skipped throughout, and only a
        /// null parms throws to the caller.
        /// </summary>
        public static void Run(GeneratorParams parms, IProgressIndicator progress)
        {
            using (new Tracer("Run"))
            {
                if (parms == null)
                {
                    throw new ArgumentNullException("parms");
                }
                _parms = parms;
                _totalNumberOfProducts = 0;
                _totalNumberOfProjectPlanItems = 0;

                if (!ReadVMXTDefinition(progress))
                {
                    return;
                }
                if (progress != null)
                {
                    progress.Value = 10;
                }
                if (!CreateMainSite(progress))
                {
                    return;
                }
                if (progress != null)
                {
                    progress.Value = 15;
                }
                if (!BuildProjectPortal(progress))
                {
                    return;
                }
                if (progress != null)
                {
                    progress.Value = 100;
                }
                return;
            }
        }

        /// <summary>
        /// Adds one web below the web at ParentSiteURL, with SiteURL as its relative URL, SiteName
        /// as title, an empty description, the given locale and the "VMODELL#0" template. The two
        /// false arguments keep permissions inherited and do not convert an existing folder, so a
        /// URL already in use makes Add throw, which is logged before false is returned.
        /// </summary>
        private static bool CreateMainSite(IProgressIndicator progress)
        {
            using (Tracer t = new Tracer("CreateMainSite"))
            {
                SPSite site = null;
                SPWeb web = null;
                SPWeb newWeb = null;
                try
                {
                    //
                    // Create a new subSite
                    //
                    site = new SPSite(_parms.ParentSiteURL);
                    web = site.OpenWeb();
                    newWeb = web.Webs.Add(_parms.SiteURL, _parms.SiteName, "",
                                          _parms.LocaleID, "VMODELL#0", false, false);
                    // Makes the new web share its parent's top navigation. The setting is only
                    // saved by the Update call that follows.
                    newWeb.Navigation.UseShared = true;

                    newWeb.Update();
                }
                catch (Exception e)
                {
                    Log.AddError("Fehler beim Anlegen der Hauptseite des Portals", Priority.High, TraceEventType.Error,
                                                 Category.Error, EventID.MyOperation, e);
                    return false;
                }
                finally
                {
                    // The new web is disposed first and the site last, whatever the outcome,
                    // because each SPSite and SPWeb opened here holds resources until it is
                    // disposed.
                    if (newWeb != null)
                        newWeb.Dispose();
                    if (web != null)
                        web.Dispose();
                    if (site != null)
                        site.Dispose();
                }

                return true;
            }
        }



        /// <summary>
        /// Deletes every list in the web at FullSiteURL. If one delete throws, the error is logged
        /// and false is returned, and the lists deleted before that point stay deleted.
        /// </summary>
        private static bool DeleteAllLists()
        {
            using (Tracer t = new Tracer("DeleteAllLists"))
            {
                try
                {
                    SPWeb web;
                    SPSite site = new SPSite(_parms.FullSiteURL);
                    web = site.OpenWeb();
                    Guid[] ids;
                    ids = new Guid[web.Lists.Count];

                    // The ids are copied out first because deleting inside the foreach would
                    // change the very collection being enumerated.
                    int i = 0;
                    foreach (SPList list in web.Lists)
                    {
                        ids[i] = list.ID;
                        i++;
                    }
                    for (i = 0; i < ids.Length; i++)
                    {
                        web.Lists.Delete(ids[i]);
                    }

                }
                catch (Exception e)
                {
                    Log.AddError("Fehler beim Löschen aller Listen im Portal", Priority.High, TraceEventType.Error,
                                                 Category.Error, EventID.MyOperation, e);
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Order matters here. Decision points come first because both later readers index that
        /// map, groups and products come before activities because FindProdukt searches them, and
        /// dependencies come before the handbook search that filters them. Any exception, such as a
        /// missing element or a bad number, is logged and returns false, and fields assigned before
        /// the failure keep their new values.
        /// </summary>
        private static bool ReadVMXTDefinition(IProgressIndicator progress)
        {
            using (Tracer t = new Tracer("ReadVMXTDefinition"))
            {
                try
                {
                    XmlDocument doc = new XmlDocument();
                    // The using block closes the reader as soon as Load has parsed the whole file
                    // into doc.
                    using (XmlTextReader reader = new XmlTextReader(_parms.VMXTFile))
                        doc.Load(reader);



                    Log.AddInformation("Entscheidungspunkte werden eingelesen...", Priority.Low, TraceEventType.Information,
                                                 Category.Information, EventID.MyOperation);
                    _entscheidungsPunkte = ReadEntscheidungspunkte(doc);


                    Log.AddInformation("Ablaufentscheidungspunkte werden eingelesen...", Priority.Low, TraceEventType.Information,
                                                 Category.Information, EventID.MyOperation);
                    _ablaufESPData = ReadAblaufEntscheidungspunkte(doc, _entscheidungsPunkte);


                    if (progress != null)
                        progress.Value = 2; // ESP Ablaufentscheidungspunkte 
                    Log.AddInformation("Produkte werden eingelesen...", Priority.Low, TraceEventType.Information,
                                                 Category.Information, EventID.MyOperation);
                    _produktGruppen = ReadProduktGruppen(doc, _entscheidungsPunkte);


                    if (progress != null)
                        progress.Value = 4;
                    Log.AddInformation("Erzeugende Abhängigkeiten werden eingelesen...", Priority.Low, TraceEventType.Information,
                                                 Category.Information, EventID.MyOperation);
                    _abhaengigkeiten = ReadErzeugendeAbhaengigkeiten(doc);
                    // Uses the dependency list read just above. Its result holds product ids,
                    // matched later against the keys of each group's Produkte.
                    _projektHandbuchZuProdukte = FindProjekthandbuchAbhaengigkeit(doc, _abhaengigkeiten);
                    if (progress != null)
                        progress.Value = 6;
                    Log.AddInformation("Aktivitäten werden eingelesen...", Priority.Low, TraceEventType.Information,
                                                 Category.Information, EventID.MyOperation);
                    _aktivitaeten = ReadAktivitaeten(doc, _produktGruppen);
                    if (progress != null)
                        progress.Value = 8;
                    Log.AddInformation("Projektplan wird eingelesen...", Priority.Low, TraceEventType.Information,
                                                 Category.Information, EventID.MyOperation);
                    // The plan comes from a separate text file, not from the XML, and reading it
                    // also raises _totalNumberOfProjectPlanItems.
                    _projektPlan = ReadProjektplan(_parms.VMXTProjektplanFile);
                }
                catch (Exception e)
                {
                    Log.AddError("Fehler beim Einlesen der V-Modell XT Definition", Priority.High, TraceEventType.Error,
                                                 Category.Error, EventID.MyOperation, e);
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Works on the web at FullSiteURL in dependent stages. Site columns and the decision point
        /// list must exist before the lookup column, the lookup before the Ablauf list and the
        /// libraries, product URLs before tasks, and tasks before plan items. Progress moves from
        /// 20 through 30–90 for products and 90–100 for plan rows.
        /// </summary>
        private static bool BuildProjectPortal(IProgressIndicator progress)
        {
            using (Tracer t = new Tracer("BuildProjectPortal"))
            {
                SPSite site = null;
                SPWeb web = null;
                try
                {
                    site = new SPSite(_parms.FullSiteURL);
                    web = site.OpenWeb();

                    Log.AddInformation("Bearbeitungszustand Auswahlfeld als Webseitespalte anlegen", Priority.Low, TraceEventType.Information,
                            Category.Information, EventID.MyOperation);

                    if (progress != null)
                        progress.Value = 20; // Bearbeitungszustand als Webseitespalte

                    //Webseitespalte Bearbeitungszustand anlegen
                    string fieldGUID = web.Fields.Add("Bearbeitungszustand", SPFieldType.Choice, true);
                    SPFieldChoice field = (SPFieldChoice)web.Fields[fieldGUID];
                    field.Choices.Add("Nicht begonnen");
                    field.Choices.Add("In Bearbeitung");
                    field.Choices.Add("Vorgelegt");
                    field.Choices.Add("Wartet auf jemand anderen");
                    field.Choices.Add("Fertig gestellt");
                    field.DefaultValue = "Nicht begonnen";
                    field.Update();


                    Log.AddInformation("Entscheidungspunkte Liste erstellen", Priority.Low, TraceEventType.Information,
                            Category.Information, EventID.MyOperation);


                    if (progress != null)
                        progress.Value = 21; // Das erzeugt mit die meiste Arbeit. Wir brauchen Listen for ESPs, Ablaufesps, Produkte, ...

                    //Entscheidunmgspunkte Liste erstellen und füllen
                    SPListCollection listCollection = web.Lists;
                    // The same template is used for the Entscheidungspunkte,
                    // Ablaufentscheidungspunkte and Projektplan lists.
                    SPListTemplateType templateType = SPListTemplateType.GenericList; // CustomList


                    // Add returns the new list's id, which GetList and the lookup column below
                    // both need.
                    Guid entscheidungspunkteGuid = listCollection.Add("Entscheidungspunkte", "VMXT Internal. Diese Liste nicht aendern!", templateType);

                    Log.AddInformation("Entscheidungspunkte Liste füllen", Priority.Low, TraceEventType.Information,
                            Category.Information, EventID.MyOperation);

                    if (progress != null)
                        progress.Value = 22; // Entscheidunmgspunkte Liste füllen


                    SPList entscheidungspunkteList = listCollection.GetList(entscheidungspunkteGuid, true);
                    // Writes one row per decision point, titled with its name. The id keys are not
                    // stored, so later code finds rows only by name through
                    // FindEntscheidungspunktByName.
                    foreach (KeyValuePair<string, string> entry in _entscheidungsPunkte)
                    {
                        SPListItem item = entscheidungspunkteList.Items.Add();
                        item["Titel"] = entry.Value;
                        item.Update();
                    }

                    // Products without a decision point are linked to this "Kein" row, so
                    // it has to exist before any library item is written.
                    SPListItem nullItem = entscheidungspunkteList.Items.Add();
                    nullItem["Titel"] = "Kein";
                    nullItem.Update();

                    Log.AddInformation("Entscheidungspunkte Lookup Feld erstellen", Priority.Low, TraceEventType.Information,
                            Category.Information, EventID.MyOperation);


                    if (progress != null)
                        progress.Value = 23; // Entscheidungspunkte Lookup Feld erstellen
                    //Lookup Feld Entscheidunmgspunkt erstellen
                    web.Fields.AddLookup("Entscheidungspunkt", entscheidungspunkteGuid, true);
                    web.Fields["Entscheidungspunkt"].Update();


                    Log.AddInformation("Ablaufentscheidungspunkte Liste erstellen", Priority.Low, TraceEventType.Information,
                            Category.Information, EventID.MyOperation);


                    if (progress != null)
                        progress.Value = 24; // Ablaufentscheidunmgspunkte Liste erstellen 
                    //Ablaufentscheidunmgspunkte Liste erstellen
                    Guid ablaufGuid = listCollection.Add("Ablaufentscheidungspunkte", "VMXT Internal. Diese Liste nicht aendern!", templateType);
                    SPList ablaufList = listCollection.GetList(ablaufGuid, true);

                    Log.AddInformation("Entscheidungspunkte Spalte zu Ablaufentscheidungspunkte Liste hinzufügen", Priority.Low, TraceEventType.Information,
                            Category.Information, EventID.MyOperation);

                    if (progress != null)
                        progress.Value = 25; // Entscheidunmgspunkte Lookup Feld zur Ablaufentscheidungsliste hinzufügen

                    //Entscheidunmgspunkte Lookup Feld zur Ablaufentscheidungsliste hinzufügen
                    SPField entscheidungspunktField = web.AvailableFields["Entscheidungspunkt"];
                    ablaufList.Fields.Add(entscheidungspunktField);
                    ablaufList.Fields["Entscheidungspunkt"].Update();

                    Log.AddInformation("Nachfolger Spalte erstellen und der Ablaufentscheidungspunkt Liste hinzufügen", Priority.Low, TraceEventType.Information,
                            Category.Information, EventID.MyOperation);


                    if (progress != null)
                        progress.Value = 26; // Nachfolger Spalte erstellen und der Ablaufentscheidungspunkt Liste hinzufügen

                    //Nachfolger Spalte der Ablaufentscheidungsliste hinzufügen
                    string nachfolgerFieldGUID = ablaufList.Fields.Add("Nachfolger", SPFieldType.MultiChoice, false);
                    ablaufList.Fields[nachfolgerFieldGUID].Update();
                    // The field is fetched again as SPFieldMultiChoice so its Choices can be
                    // changed and saved.
                    SPFieldMultiChoice nachfolgerField = (SPFieldMultiChoice)ablaufList.Fields[nachfolgerFieldGUID];

                    Log.AddInformation("Auswahlmöglichkeiten der Nachfolger Spalte füllen", Priority.Low, TraceEventType.Information,
                            Category.Information, EventID.MyOperation);

                    if (progress != null)
                        progress.Value = 27; // Auswahlmöglichkeiten für Nachfolgespalte füllen
                    //Auswahlmöglichkeiten der Nachfolger Spalte setzen
                    foreach (AblaufEntscheidungspunkt ablauf in _ablaufESPData)
                        nachfolgerField.Choices.Add(ablauf.Name);
                    nachfolgerField.Update();
                    ablaufList.Update();

                    Log.AddInformation("Ablaufentscheidungspunkte Liste mit Daten aus V-Modell XT Definition füllen", Priority.Low, TraceEventType.Information,
                            Category.Information, EventID.MyOperation);

                    if (progress != null)
                        progress.Value = 28; // Ablaufentscheidungspunkte Liste füllen
                    //Ablaufentscheidunmgspunkte Liste mit Daten aus XML Datei füllen
                    foreach (AblaufEntscheidungspunkt ablauf in _ablaufESPData)
                    {
                        SPListItem item = ablaufList.Items.Add();
                        item["Titel"] = ablauf.Name;
                        item["Entscheidungspunkt"] = FindEntscheidungspunktByName(entscheidungspunkteList, ablauf.EntscheidungsPunkt);
                        // Successor names are joined in multi-choice form: A and B give
                        // ";#A;#B;#", and no successors give ";#".
                        string nachfolger = ";#";
                        foreach (string f in ablauf.Nachfolger)
                        {
                            nachfolger += f + ";#";
                        }
                        item["Nachfolger"] = nachfolger;
                        item.Update();
                    }

                    // The Hyperlinks list must already exist in this web. It is looked up once
                    // here and receives a link for every handbook product added in the loop.
                    SPList externalDocuments = web.Lists["Hyperlinks"];

                    //Webseiten & Bibliotheken anlegen
                    if (progress != null)
                        progress.Value = 30; // WebSeiten & Bibliotheken anlegen

                    int count = 0;

                    // Produkte der V-Modell XT speichern
                    foreach (KeyValuePair<string, ProduktGruppe> produktGruppen in _produktGruppen)
                    {
                        string webName = produktGruppen.Value.Titel;
                        Log.AddInformation("Erstelle Unterwebseite für Produktgruppe " + webName, Priority.Low, TraceEventType.Information,
                            Category.Information, EventID.MyOperation);
                        //web erstellen 
                        SPWeb newWeb = web.Webs.Add(RemoveUmlaute(webName.Replace(" ", "")), webName, "",
                                        _parms.LocaleID, "VMODELL#2", false, false);
                        newWeb.Navigation.UseShared = true;



                        //Produktbibliothek hinzufügen
                        SPDocumentLibrary library = (SPDocumentLibrary)newWeb.Lists["Produktbibliothek"];

                        //Bearbeitungszustand Spalte hinzufügen                           
                        SPField bearbeitungszustandField = web.AvailableFields["Bearbeitungszustand"];
                        library.Fields.Add(bearbeitungszustandField);

                        //Entscheidungspunkt Spalte hinzufügen
                        SPField entscheidungspunktField2 = web.AvailableFields["Entscheidungspunkt"];
                        library.Fields.Add(entscheidungspunktField2);

                        library.Update();

                        // Counts only the files added to this group's library and serves as the
                        // item ID in the display URL built below.
                        int libraryItemCount = 0;
                        // Produkte speichern
                        foreach (KeyValuePair<string, Produkt> produkte in produktGruppen.Value.Produkte)
                        {
                            // Only products with a template get a document, a URL and, where
                            // listed, a handbook link. The others keep SPInternalUrl null, which
                            // the task loop later reports as a warning.
                            if (produkte.Value.HasProduktvorlage)
                            {
                                if (progress != null)
                                {
                                    // With 60 products in all and count 15, this gives 30 +
                                    // (int)(60 * 0.25) = 45. Count only moves when progress is
                                    // set.
                                    int done = 30 + (int)(60 * ((double)count / _totalNumberOfProducts));
                                    progress.Value = done;
                                    count++;
                                }
                                //Produkt der Produktbibliothek hizufügen
                                byte[] prodFile = ReadProduktTemplateFile(produkte.Value);
                                // The file name comes from the product name with umlauts replaced
                                // and "/" turned into a space, so "Prüfbericht" becomes
                                // "Pruefbericht.rtf". The true argument to Add below overwrites an
                                // existing file of that name.
                                string dest = library.RootFolder + "/" + RemoveUmlaute(produkte.Value.Name) + ".rtf";
                                Log.AddInformation("Füge " + dest + " hinzu", Priority.Low, TraceEventType.Information,
                            Category.Information, EventID.MyOperation);

                                SPFile file = library.RootFolder.Files.Add(dest, prodFile, true);
                                SPListItem libraryItem = file.Item;

                                // Products without a decision point are pointed at the "Kein" row
                                // written earlier.
                                string entscheidungspunkt = produkte.Value.EntscheidungsPunkt != null ? produkte.Value.EntscheidungsPunkt : "Kein";
                                libraryItem["Entscheidungspunkt"] = FindEntscheidungspunktByName(entscheidungspunkteList, entscheidungspunkt);
                                libraryItem.Update();

                                libraryItemCount++;

                                // For the third template product of a group this yields "<web
                                // url>/<root folder>/Forms/DispForm.aspx?ID=3, <name>", the
                                // URL-comma-description form that URL fields accept. The ID
                                // assumes the library's items are numbered 1, 2, 3 in the order
                                // added here.
                                string s = String.Format("{0}/{1}/Forms/DispForm.aspx?ID={2}, {3}", newWeb.Url, library.RootFolder, libraryItemCount, produkte.Value.Name);
                                produkte.Value.SPInternalUrl = s;
                                // Keys are product ids, the same ids
                                // FindProjekthandbuchAbhaengigkeit collected from the
                                // dependencies.
                                if (_projektHandbuchZuProdukte.Contains(produkte.Key))
                                {
                                    //
                                    // Produkt gehört zum Projekthandbuch, also Link zum Produkt auch auf der Projekthandbuch-Seite
                                    //
                                    SPListItem projektListItem = externalDocuments.Items.Add();
                                    Log.AddInformation("Full URL " + s, Priority.Low, TraceEventType.Information,
                                            Category.Information, EventID.MyOperation);
                                    projektListItem["URL"] = s;
                                    projektListItem.Update();
                                }
                            }
                        }
                        library.Update();

                        #region Add Beschreibunginhalt to content editor webpart

                        // Only the first part on the subweb's default.aspx whose exact type is
                        // ContentEditorWebPart is filled; a subclass would not pass the type test.
                        SPLimitedWebPartManager webPartManager = newWeb.GetLimitedWebPartManager("default.aspx",
                                                                        PersonalizationScope.Shared);
                        ContentEditorWebPart contentEditWebPart = null;
                        foreach (System.Web.UI.WebControls.WebParts.WebPart w in webPartManager.WebParts)
                        {
                            if (w.GetType() == typeof(ContentEditorWebPart))
                            {
                                contentEditWebPart = (ContentEditorWebPart)w;
                                break;
                            }
                        }

                        if (contentEditWebPart != null)
                        {
                            Log.AddInformation("ContentEditorWebPart ID = " + contentEditWebPart.ID, Priority.Low,
                                TraceEventType.Information, Category.Information, EventID.MyOperation);
                            XmlDocument cDoc = new XmlDocument();
                            // Setting InnerText stores the description as a text node, so
                            // characters such as "<" in it stay text rather than becoming child
                            // elements.
                            XmlElement cElem = cDoc.CreateElement("Content");
                            cElem.InnerText = produktGruppen.Value.Beschreibung;
                            contentEditWebPart.Content = cElem;
                        }
                        webPartManager.SaveChanges(contentEditWebPart);
                        #endregion
                        // Each subweb is saved and disposed within its own iteration, so only one
                        // group web is open at a time.
                        newWeb.Update();
                        newWeb.Dispose();

                    }


                    if (progress != null)
                        progress.Value = 90; // AufgabenListe parameterisieren


                    // ************      Aufgabe      ********************
                    //Hochlink Feld an Aufgabe anfügen
                    SPList aufgaben = web.Lists["Aufgaben"];
                    string hyperlinkFieldID = aufgaben.Fields.Add("Produkt", SPFieldType.URL, false);
                    aufgaben.Fields[hyperlinkFieldID].Update();

                    // ************      Projektplan      ********************
                    //Projekplan Liste erstellen und parameterisieren                    
                    Guid projektplanGuid = listCollection.Add("Projektplan", "VMXT Internal. Diese Liste nicht ändern!", templateType);
                    SPList projektplanListe = listCollection.GetList(projektplanGuid, true);

                    // An optional lookup into Aufgaben by its list ID. It is left unset on
                    // milestone rows because they have no task.
                    String proaufgID = projektplanListe.Fields.AddLookup("Aktivitaet", aufgaben.ID, false);
                    projektplanListe.Fields[proaufgID].Update();

                    string nrFieldID = projektplanListe.Fields.Add("Nummer", SPFieldType.Integer, true);
                    projektplanListe.Fields[nrFieldID].Update();

                    string stoneFieldID = projektplanListe.Fields.Add("Meilenstein", SPFieldType.Boolean, true);
                    projektplanListe.Fields[stoneFieldID].Update();

                    // Predecessors are stored as plan numbers in a multi-choice column. Its
                    // choices are filled from every row's Nr before any value is written.
                    string vgFieldID = projektplanListe.Fields.Add("Vorgaenger", SPFieldType.MultiChoice, false);
                    SPFieldMultiChoice vgField = projektplanListe.Fields[vgFieldID] as SPFieldMultiChoice;
                    // Every plan number is a choice, so predecessor values written for milestones
                    // below are always valid choices.
                    foreach (ProjektplanItem projektplanTask in _projektPlan)
                    {
                        vgField.Choices.Add(projektplanTask.Nr.ToString());
                    }
                    vgField.Update();

                    // ************      Projektplanliste populieren      ********************
                    // 
                    //List Items befüllen
                    count = 0;
                    // First pass: one Aufgaben item per non-milestone row, carrying dates,
                    // description and product link, and recording SPAufgabeID for the second pass.
                    foreach (ProjektplanItem projektplanTask in _projektPlan)
                    {
                        if (!projektplanTask.Meilenstein)
                        {
                            if (progress != null)
                            {
                                // With 40 plan rows and count 10 this sets 90 + (int)(5 * 0.25) =
                                // 91. The loop only runs when the plan has rows, so the divisor is
                                // then at least 1.
                                int done = 90 + (int)(5 * ((double)count / _totalNumberOfProjectPlanItems));
                                progress.Value = done; // Aktivitäten in Projektplan einfügen
                            }

                            count++;
                            SPListItem newAufgabeItem = aufgaben.Items.Add();

                            newAufgabeItem["Titel"] = projektplanTask.Vorgangsname;
                            newAufgabeItem["Anfangsdatum"] = projektplanTask.AnfangsTermin;
                            newAufgabeItem["Fälligkeitsdatum"] = projektplanTask.EndTermin;

                            // The match is on the exact activity name. A plan row with no matching
                            // activity still gets a task, just without a description or a product
                            // link.
                            Aktivitaet aktivitaet = FindAktivitaet(_aktivitaeten, projektplanTask.Vorgangsname);
                            if (aktivitaet == null)
                            {
                                Log.AddInformation("Aktivität " + projektplanTask.Vorgangsname + " nicht gefunden!", Priority.Medium, TraceEventType.Warning,
                                                                     Category.Warning, EventID.MyOperation);
                            }
                            else
                            {
                                newAufgabeItem["Beschreibung"] = aktivitaet.SinnUndZweck;


                                //ProduktRef als HyperLink
                                Produkt prod = aktivitaet.Produkt;
                                if (prod == null)
                                {
                                    Log.AddInformation("Aktivität " + projektplanTask.Vorgangsname + " hat keine Produktreferenz!", Priority.Medium, TraceEventType.Warning,
                                                                     Category.Warning, EventID.MyOperation);
                                }
                                else
                                {
                                    // SPInternalUrl is set only for products that had a template
                                    // in the product loop above.
                                    if (prod.SPInternalUrl != null)
                                    {
                                        newAufgabeItem[hyperlinkFieldID] = prod.SPInternalUrl;
                                    }
                                    else
                                    {
                                        Log.AddInformation("Produkt " + prod.Name + " hat keine SPInternalUrl!", Priority.Medium, TraceEventType.Warning,
                                                                     Category.Warning, EventID.MyOperation);
                                    }
                                }
                            }

                            // The stored value is the running count, not the ID the server
                            // returns, so for the first three non-milestone rows it is 1, 2 and 3;
                            // the Projektplan items below use it as the lookup key into "Aufgaben".
                            projektplanTask.SPAufgabeID = count;

                            newAufgabeItem.Update();
                        }
                    }

                    count = 0;
                    // Second pass over every row, milestones included, moving progress from 95
                    // toward 100.
                    foreach (ProjektplanItem projektplanTask in _projektPlan)
                    {
                        if (progress != null)
                        {
                            int done = 95 + (int)(5 * ((double)count / _totalNumberOfProjectPlanItems));
                            progress.Value = done; // Aktivitäten in Projektplan einfügen
                            count++;
                        }

                        SPListItem newProjektplanItem = projektplanListe.Items.Add();

                        newProjektplanItem["Titel"] = projektplanTask.Vorgangsname;
                        newProjektplanItem[nrFieldID] = projektplanTask.Nr;
                        newProjektplanItem[stoneFieldID] = projektplanTask.Meilenstein;
                        if (!projektplanTask.Meilenstein)
                        {
                            // Milestones get no task item, so only non-milestones link to a task;
                            // the ID set above is the running count of tasks added, and this
                            // relies on the task list being empty before the first add so that
                            // item IDs start at 1.
                            newProjektplanItem[proaufgID] = projektplanTask.SPAufgabeID;
                        }
                        else
                        {
                            // Predecessor numbers 4 and 7 give ";#4;#7;#". Each must be a plan
                            // number, because an unknown one leaves p null, so p.Nr throws and the
                            // catch below ends the build.
                            string vgen = ";#";
                            foreach (int i in projektplanTask.Vorgaenger)
                            {
                                ProjektplanItem p = FindProjektplanItemBySequenzNummer(_projektPlan, i);
                                vgen += p.Nr + ";#";
                            }
                            newProjektplanItem[vgFieldID] = vgen;
                        }
                        newProjektplanItem.Update();
                    }

                    // ************      Projekt Überblick      ********************
                    SPLimitedWebPartManager manager = web.GetLimitedWebPartManager("default.aspx",
                                                                        PersonalizationScope.Shared);
                    ProjektplanWebPart webpart = new ProjektplanWebPart();
                    webpart.Title = "Projektplan Überblick";
                    manager.AddWebPart(webpart, "Left", 3);

                    // Projekt im Überblick
                    ProjektOverviewWebPart ovWebpart = new ProjektOverviewWebPart();
                    ovWebpart.Title = "Projekt im Überblick";
                    manager.AddWebPart(ovWebpart, "Right", 3);

                    Log.AddInformation("Fertig!", Priority.Low, TraceEventType.Information,
                        Category.Information, EventID.MyOperation);
                }
                catch (Exception e)
                {
                    Log.AddError("Fehler beim Anlegen des Portals", Priority.High, TraceEventType.Error,
                                                 Category.Error, EventID.MyOperation, e);
                    return false;
                }
                finally
                {
                    if (web != null)
                        web.Dispose();
                    if (site != null)
                        site.Dispose();
                }
                return true;
            }

        }

        #region Utilities
        /// <summary>
        /// A linear search that returns the first plan row whose Nr equals nummer, or null if there
        /// is none.
        /// </summary>
        private static ProjektplanItem FindProjektplanItemBySequenzNummer(
            List<ProjektplanItem> projektPlan, int nummer)
        {
            using (Tracer t = new Tracer("FindProjektplanItemBySequenzNummer"))
            {
                ProjektplanItem ret = null;
                foreach (ProjektplanItem task in projektPlan)
                {
                    if (task.Nr == nummer)
                    {
                        ret = task;
                        break;
                    }
                }
                return ret;
            }
        }

        /// <summary>
        /// Tries each group's product dictionary in turn, catching the missing-key exception, and
        /// stops at the first group that holds prodID. If no group has it, the result is null,
        /// which ReadAktivitaeten stores as the activity's product.
        /// </summary>
        private static Produkt FindProdukt(Dictionary<string, ProduktGruppe> prodGruppen, string prodID)
        {
            using (Tracer t = new Tracer("FindProdukt"))
            {
                Produkt prod = null;
                foreach (KeyValuePair<string, ProduktGruppe> produktGruppen in prodGruppen)
                {
                    try
                    {
                        prod = produktGruppen.Value.Produkte[prodID];
                        break;
                    }
                    catch (KeyNotFoundException)
                    {
                        prod = null;
                    }
                }
                return prod;
            }
        }

        /// <summary>
        /// A linear search that returns the first activity whose Name equals name exactly, case
        /// included, or null if none matches.
        /// </summary>
        private static Aktivitaet FindAktivitaet(List<Aktivitaet> aktivitaeten, string name)
        {
            using (Tracer t = new Tracer("FindAktivitaet"))
            {
                Aktivitaet activit = null;
                foreach (Aktivitaet a in aktivitaeten)
                {
                    if (a.Name.Equals(name))
                    {
                        activit = a;
                        break;
                    }
                }
                return activit;
            }
        }

        /// <summary>
        /// Skips the first line as a header, then reads one plan row per line until the end of the
        /// file or the first blank line, so anything after a blank line is ignored. Columns 0, 1, 3
        /// and 5 give number, name, start and end, and int.Parse and DateTime.Parse use the current
        /// culture.
        /// </summary>
        private static List<ProjektplanItem> ReadProjektplan(string projektplanFilename)
        {
            using (Tracer t = new Tracer("ReadProjektplan"))
            {
                List<ProjektplanItem> ret = new List<ProjektplanItem>();
                char[] delimiter = { ';' };
                // The stream is released in the finally block, because closing the StreamReader
                // also closes the underlying FileStream.
                FileStream projFile = new FileStream(projektplanFilename, FileMode.Open);
                StreamReader reader = new StreamReader(projFile, System.Text.Encoding.UTF7);
                try
                {
                    string line;
                    line = reader.ReadLine(); // Head line
                    line = reader.ReadLine();
                    while ((line != null) && (line.Trim().Length > 0))
                    {
                        //ProjektId;Vorgangsname;Anfangsmonat;Anfangstermin;Endmonat;Endtermin;Jahr1;Jahr2;Jahr3;Jahr4;Jahr5;Jahr6;Jahr7;Jahr8;Jahr9;Jahr10;AufZeitEinheit;Jahr;Monat;Meilenstein;AnzMonate;Gliederungsnummer;Ebene;Vorgängernamen

                        string[] fields = line.Split(delimiter, 7); // Wir brauchen eigentlich bloss line[0]-lime[5]
                        ProjektplanItem item = new ProjektplanItem();
                        item.Nr = int.Parse(fields[0].Trim());
                        item.Vorgangsname = fields[1].Trim();
                        item.AnfangsTermin = DateTime.Parse(fields[3].Trim());
                        item.EndTermin = DateTime.Parse(fields[5].Trim());
                        // The milestone flag is read from the end of the seventh split part, which holds
                        // the rest of the line including all later columns, so only a line whose last
                        // column ends in "Ja" is treated as a milestone.
                        if (fields[fields.GetUpperBound(0)].EndsWith("Ja")) // letzte Spalte!
                        {
                            // Predecessor numbers are taken from the text between the first and
                            // last double quote on the line, split at ';', so "4; 7" gives 4 and
                            // 7. A milestone line without quotes makes Substring throw, and empty
                            // quotes make int.Parse throw; either way ReadVMXTDefinition's catch
                            // ends the run.
                            int braceStart = line.IndexOf("\"");
                            int braceEnd = line.LastIndexOf("\"");
                            string braces = line.Substring(braceStart + 1, braceEnd - braceStart - 1);
                            string[] numbers = braces.Split(delimiter);
                            for (int i = 0; i <= numbers.GetUpperBound(0); i++)
                            {
                                item.Vorgaenger.Add(int.Parse(numbers[i].Trim()));
                            }
                            item.Meilenstein = true;
                        }
                        else
                        {
                            item.Meilenstein = false;
                        }
                        ret.Add(item);
                        // This counter is reset by Run; it is the divisor for the 90–100 progress bands.
                        _totalNumberOfProjectPlanItems++;

                        line = reader.ReadLine();
                    }
                }
                finally
                {
                    reader.Close();
                }
                return ret;
            }
        }

        /// <summary>
        /// Reads every Aktivität element anywhere in the document. The Name, Nummer, Sinn_und_Zweck
        /// and ProduktRef children are required, and a missing one throws. The ProduktRef link is a
        /// product id resolved through FindProdukt, so an unknown id leaves Produkt null.
        /// </summary>
        private static List<Aktivitaet> ReadAktivitaeten(XmlDocument doc, Dictionary<string, ProduktGruppe> produkte)
        {
            using (Tracer t = new Tracer("ReadAktivitaeten"))
            {
                List<Aktivitaet> ret = new List<Aktivitaet>();
                XmlNodeList nodeList = doc.GetElementsByTagName("Aktivität");
                foreach (XmlNode node in nodeList)
                {
                    Aktivitaet a = new Aktivitaet();
                    a.Name = node.SelectSingleNode("./child::Name").InnerText;
                    a.Nummer = int.Parse(node.SelectSingleNode("./child::Nummer").InnerText);
                    a.SinnUndZweck = node.SelectSingleNode("./child::Sinn_und_Zweck").InnerText;
                    a.Produkt = FindProdukt(produkte, node.SelectSingleNode("./child::ProduktRef").Attributes["link"].InnerText);
                    ret.Add(a);
                }
                return ret;
            }
        }

        /// <summary>
        /// Two passes. The first reads each element with its successors as raw id links, keyed by
        /// the element's own id. The second replaces those ids with names, which only works once
        /// every element has been read, since a successor may come later in the document.
        /// </summary>
        private static List<AblaufEntscheidungspunkt> ReadAblaufEntscheidungspunkte(XmlDocument doc, Dictionary<string, string> entscheidungsPunkte)
        {
            using (Tracer t = new Tracer("ReadAblaufEntscheidungspunkte"))
            {
                Dictionary<string, AblaufEntscheidungspunkt> nachFolgerTemp = new Dictionary<string, AblaufEntscheidungspunkt>();
                XmlNodeList nodeList = doc.GetElementsByTagName("Ablaufentscheidungspunkt");
                foreach (XmlNode node in nodeList)
                {
                    AblaufEntscheidungspunkt ablauf = new AblaufEntscheidungspunkt();
                    ablauf.Name = node.SelectSingleNode("./child::Name").InnerText;
                    // The EntscheidungspunktRef link is a decision point id. The indexer throws if
                    // no decision point with that id was read.
                    ablauf.EntscheidungsPunkt = entscheidungsPunkte[node.SelectSingleNode("./child::EntscheidungspunktRef").Attributes["link"].InnerText];

                    XmlNodeList nodeList2 = node.SelectNodes("./child::NachfolgerAblaufentscheidungspunktRef");
                    foreach (XmlNode node2 in nodeList2)
                    {
                        string noderef = node2.Attributes["link"].InnerText;
                        ablauf.Nachfolger.Add(noderef);
                    }

                    // Keyed by the element's id attribute; a duplicate id makes Add throw.
                    nachFolgerTemp.Add(node.Attributes["id"].InnerText, ablauf);

                }
                // Missbrauch des IDREF Attributs mit Klarname ersetzen
                foreach (KeyValuePair<string, AblaufEntscheidungspunkt> pair in nachFolgerTemp)
                {
                    // A copy is iterated because the list itself is cleared and refilled.
                    // Successor ids x and y become the names of the entries keyed x and y, and an
                    // id with no entry throws KeyNotFoundException.
                    List<string> temp = new List<string>(pair.Value.Nachfolger);
                    pair.Value.Nachfolger.Clear();
                    foreach (string s in temp)
                    {
                        pair.Value.Nachfolger.Add(nachFolgerTemp[s].Name);
                    }
                }

                List<AblaufEntscheidungspunkt> ret = new List<AblaufEntscheidungspunkt>(nachFolgerTemp.Values);

                return ret;
            }
        }
        /// <summary>
        /// Maps the id attribute of every Entscheidungspunkt element to its Name text. A duplicate
        /// id throws in Add, and a missing Name child throws too.
        /// </summary>
        private static Dictionary<string, string> ReadEntscheidungspunkte(XmlDocument doc)
        {
            using (Tracer t = new Tracer("ReadEntscheidungspunkte"))
            {
                Dictionary<string, string> ret = new Dictionary<string, string>();
                XmlNodeList nodeList = doc.GetElementsByTagName("Entscheidungspunkt");
                foreach (XmlNode node in nodeList)
                {
                    ret.Add(node.Attributes["id"].InnerText, node.SelectSingleNode("./child::Name").InnerText);
                }
                return ret;
            }
        }

        /// <summary>
        /// Returns the item ID of the single row whose Title equals name, or 0 when no row or more
        /// than one row matches. Callers write that number straight into the lookup column.
        /// </summary>
        private static int FindEntscheidungspunktByName(SPList list, string name)
        {
            using (Tracer t = new Tracer("FindEntscheidungspunktByName"))
            {
                int ret = 0;
                SPQuery query = new SPQuery();
                // The name is XML-escaped before it goes into the CAML text, so "A&B" is sent as
                // "A&amp;B" and cannot break the query markup.
                query.Query = "<Where><Eq><FieldRef Name='Title'/><Value Type='Text'>" + System.Security.SecurityElement.Escape(name) + "</Value></Eq></Where>";
                SPListItemCollection items = list.GetItems(query);
                if (items.Count == 1)
                {
                    ret = items[0].ID;
                }
                return ret;
            }
        }

        /// <summary>
        /// Returns the target product ids of every generating dependency whose sources include the
        /// Projekthandbuch product. If that product is not found the list is empty, and then no
        /// handbook links are written.
        /// </summary>
        private static List<string> FindProjekthandbuchAbhaengigkeit(XmlDocument doc, List<ErzeugendeAbhaengigkeit> abhaengigkeiten)
        {
            using (Tracer t = new Tracer("FindProjekthandbuchAbhaengigkeit"))
            {
                List<string> ret = new List<string>();

                // Guid des Projekthandbuches finden
                XmlNode node = doc.SelectSingleNode("/V-Modell/Vorgehensbausteine/Vorgehensbaustein/Produkte/Produkt[child::Name='Projekthandbuch']");
                if (node != null)
                {
                    string guid = node.Attributes["id"].InnerText;

                    // Von Projekthandbuch ausgehende Abhängigkeiten
                    foreach (ErzeugendeAbhaengigkeit abh in abhaengigkeiten)
                    {
                        if (abh.VonProdukte.Contains(guid))
                        {
                            ret.AddRange(abh.ZuProdukte);
                        }
                    }
                }
                return ret;
            }
        }

        /// <summary>
        /// Reads every ErzeugendeAbhängigkeit element as lists of source and target product ids
        /// taken from the link attributes. A dependency without references simply gets empty lists.
        /// </summary>
        private static List<ErzeugendeAbhaengigkeit> ReadErzeugendeAbhaengigkeiten(XmlDocument doc)
        {
            using (Tracer t = new Tracer("ReadErzeugendeAbhaengigkeiten"))
            {
                List<ErzeugendeAbhaengigkeit> abhaengigkeiten = new List<ErzeugendeAbhaengigkeit>();

                // Alle erzeugenden Abhängigkeiten
                XmlNodeList nodeList = doc.GetElementsByTagName("ErzeugendeAbhängigkeit");
                foreach (XmlNode node in nodeList)
                {
                    ErzeugendeAbhaengigkeit abh = new ErzeugendeAbhaengigkeit();

                    // Von Produkte
                    XmlNodeList vonNodeList = node.SelectNodes("./child::VonProduktRef");
                    foreach (XmlNode vonNode in vonNodeList)
                    {
                        abh.VonProdukte.Add(vonNode.Attributes["link"].InnerText);
                    }

                    // Zu Produkte
                    XmlNodeList zuNodeList = node.SelectNodes("./child::ZuProduktRef");
                    foreach (XmlNode zuNode in zuNodeList)
                    {
                        abh.ZuProdukte.Add(zuNode.Attributes["link"].InnerText);
                    }
                    // und merken
                    abhaengigkeiten.Add(abh);
                }
                return abhaengigkeiten;
            }
        }
        /// <summary>
        /// Replaces umlauts and ß with two-letter forms and "/" with a space, so "Größe/Maß"
        /// becomes "Groesse Mass". The result is used in web URLs and in document names.
        /// </summary>
        private static string RemoveUmlaute(string str)
        {
            using (Tracer t = new Tracer("RemoveUmlaute"))
            {
                string ret = str;
                ret = ret.Replace("Ä", "Ae"); // Umlaute
                ret = ret.Replace("Ü", "Ue");
                ret = ret.Replace("Ö", "Oe");
                ret = ret.Replace("ä", "ae");
                ret = ret.Replace("ü", "ue");
                ret = ret.Replace("ö", "oe");
                ret = ret.Replace("ß", "ss");
                ret = ret.Replace("/", " ");
                return ret;
            }
        }

        /// <summary>
        /// Reads the whole template file for a product into memory.
        /// </summary>
        private static byte[] ReadProduktTemplateFile(Produkt prod)
        {
            using (Tracer t = new Tracer("ReadProduktTemplateFile"))
            {
                string filename = _parms.TemplatesDirectory;
                string groupDir = prod.Gruppe;
                // The template path is TemplatesDirectory\group title\product name.rtf, with "/" in
                // the name turned into a space.
                string produktFile = prod.Name.Replace("/", " ");
                filename = filename + "\\" + groupDir + "\\" + produktFile + ".rtf";
                // A missing file throws FileNotFoundException, which BuildProjectPortal catches.
                // The length is cast to int, so the whole file has to fit in one array.
                BinaryReader reader = new BinaryReader(File.Open(filename, FileMode.Open));
                byte[] ret = reader.ReadBytes((int)reader.BaseStream.Length);
                reader.Close();
                return ret;
            }
        }

        /// <summary>
        /// Groups are read before products because each product resolves its ProduktgruppeRef link
        /// against the groups already in ret. A link to an unknown group throws, as does a product
        /// without a Produktvorlage attribute.
        /// </summary>
        private static Dictionary<string, ProduktGruppe> ReadProduktGruppen(XmlDocument doc,
                                                    Dictionary<string, string> entscheidungspunkte)
        {
            using (Tracer t = new Tracer("ReadProduktGruppen"))
            {
                Dictionary<string, ProduktGruppe> ret = new Dictionary<string, ProduktGruppe>();
                XmlNodeList nodeList = doc.GetElementsByTagName("Produktgruppe");
                foreach (XmlNode node in nodeList)
                {
                    ProduktGruppe gruppe = new ProduktGruppe();
                    gruppe.Titel = node.SelectSingleNode("./child::Name").InnerText;
                    gruppe.Beschreibung = node.SelectSingleNode("./child::Sinn_und_Zweck").InnerText;
                    ret.Add(node.Attributes["id"].InnerText, gruppe);
                }
                nodeList = doc.GetElementsByTagName("Produkt");
                foreach (XmlNode node in nodeList)
                {
                    Produkt p = new Produkt();
                    p.Name = node.SelectSingleNode("./child::Name").InnerText;
                    // A product stores its group's title rather than its id, and
                    // ReadProduktTemplateFile uses that title as the template subdirectory.
                    p.Gruppe = ret[node.SelectSingleNode("./child::ProduktgruppeRef").Attributes["link"].InnerText].Titel;

                    // Only the exact value "Ja" counts as having a template; any other value means
                    // no document is created for the product.
                    p.HasProduktvorlage = node.Attributes["Produktvorlage"].InnerText == "Ja";
                    // p.SPInternalUrl wird in method BuildProjectPortal() gesetzt

                    XmlNode espNode = node.SelectSingleNode("./child::EntscheidungspunktRef");
                    if (espNode != null)
                    {
                        p.EntscheidungsPunkt = entscheidungspunkte[espNode.Attributes["link"].InnerText];
                    }

                    // Products are keyed by their id within the group; FindProdukt and the
                    // handbook list in BuildProjectPortal look them up by that id.
                    ret[node.SelectSingleNode("./child::ProduktgruppeRef").Attributes["link"].InnerText].Produkte.Add(node.Attributes["id"].InnerText, p);
                    // Reset by Run, like the plan item counter; it counts every product, with or
                    // without a template, while the 30–90 progress only advances for template
                    // products, so that band can end below 90.
                    _totalNumberOfProducts++;
                }
                return ret;
            }
        }
        /// <summary>
        /// Creates a picture library named "VMXTBilder" from the list template titled
        /// "Bildbibliothek" and uploads each file from ReadVMXTBilder under its short name,
        /// overwriting files of the same name.
        /// </summary>
        private void AddVMXTBilder()
        {
            using (Tracer t = new Tracer("AddVMXTBilder"))
            {
                SPSite site = new SPSite(_parms.FullSiteURL);
                SPWeb web = site.OpenWeb();
                SPListTemplate vt = web.ListTemplates["Bildbibliothek"];
                Guid picGuid = web.Lists.Add("VMXTBilder", "VMXT internal. Bitte nicht aendern!", vt);

                SPPictureLibrary pictureLib = (SPPictureLibrary)web.Lists[picGuid];
                Dictionary<string, byte[]> pics = ReadVMXTBilder();
                foreach (KeyValuePair<string, byte[]> pair in pics)
                {
                    string destUrl = pictureLib.RootFolder + "/" + pair.Key;
                    pictureLib.RootFolder.Files.Add(destUrl, pair.Value, true);
                }
            }
        }

        /// <summary>
        /// Loads every file in VMXTBilderDirectory, keyed by the part after the last backslash, so
        /// "C:\pics\logo.png" is stored as "logo.png". Subdirectories are not read.
        /// </summary>
        private Dictionary<string, byte[]> ReadVMXTBilder()
        {
            using (Tracer t = new Tracer("ReadVMXTBilder"))
            {
                Dictionary<string, byte[]> bilderDir = new Dictionary<string, byte[]>();
                string filename = _parms.VMXTBilderDirectory;
                foreach (string file in Directory.GetFiles(filename))
                {
                    BinaryReader reader = new BinaryReader(File.Open(file, FileMode.Open));
                    byte[] data = reader.ReadBytes((int)reader.BaseStream.Length);
                    reader.Close();

                    int lastDirSep = file.LastIndexOf("\\");
                    string shortFilename = file.Substring(lastDirSep + 1, file.Length - lastDirSep - 1);
                    bilderDir.Add(shortFilename, data);
                }
                return bilderDir;
            }
        }
        /// <summary>
        /// Opens the web at "/SiteDirectory" within the site at FullSiteURL and deletes each of its
        /// direct child webs together with their descendants, logging each URL first.
        /// </summary>
        private void DeleteAllWebs()
        {
            using (Tracer t = new Tracer("DeleteAllWebs"))
            {
                SPSite site = new SPSite(_parms.FullSiteURL);
                SPWeb web = site.OpenWeb("/SiteDirectory");
                foreach (SPWeb deleteWeb in web.Webs)
                {
                    Log.AddInformation("Lösche Web " + deleteWeb.Url, Priority.Low, TraceEventType.Information,
                            Category.Information, EventID.MyOperation);
                    DeleteWeb(deleteWeb);
                }
            }
        }
        /// <summary>
        /// Deletes depth first: for a web A with child B, which in turn has child C, the order is
        /// C, then B, then A, because the children are removed before their parent.
        /// </summary>
        private void DeleteWeb(SPWeb web)
        {
            using (Tracer t = new Tracer("DeleteWeb"))
            {
                if (web.Webs.Count > 0)
                {
                    foreach (SPWeb subWeb in web.Webs)
                    {
                        DeleteWeb(subWeb);
                    }
                }
                web.Delete();
            }
        }
        /// <summary>
        /// Writes the name of every list template available in the web to the log.
        /// </summary>
        private void DBGShowAllTemplates()
        {
            using (Tracer t = new Tracer("DBGShowAllTemplates"))
            {
                SPSite site = new SPSite(_parms.FullSiteURL);
                SPWeb web = site.OpenWeb();
                foreach (SPListTemplate temp in web.ListTemplates)
                {
                    Log.AddInformation(temp.Name, Priority.Low, TraceEventType.Information,
                            Category.Information, EventID.MyOperation);
                }
            }
        }

        /// <summary>
        /// Creates a forms library from the template titled "Formularbibliothek", uploads
        /// risiko_vorlage.xsn from VMXTFormsDirectory as forms/template.xsn, and makes that file
        /// the library's document template.
        /// </summary>
        private void AddFormsLib()
        {
            using (Tracer t = new Tracer("AddFormsLib"))
            {
                SPSite site = new SPSite(_parms.FullSiteURL);
                SPWeb web = site.OpenWeb();
                Guid formsGuid = web.Lists.Add("Formularbibliothek4", "Generierte Formularbibliothek", web.ListTemplates["Formularbibliothek"]);
                SPDocumentLibrary formsLib = (SPDocumentLibrary)web.Lists.GetList(formsGuid, true);
                string filename = _parms.VMXTFormsDirectory;

                filename += "\\risiko_vorlage.xsn";

                BinaryReader reader = new BinaryReader(File.Open(filename, FileMode.Open));
                byte[] data = reader.ReadBytes((int)reader.BaseStream.Length);
                reader.Close();

                string destination = formsLib.RootFolder + "/forms/template.xsn";
                Log.AddInformation("Füge " + destination + " hinzu", Priority.Low, TraceEventType.Information,
                            Category.Information, EventID.MyOperation);
                formsLib.RootFolder.Files.Add(destination, data, true);
                // The template URL is set only after the file has been uploaded, and Update then
                // saves the setting.
                formsLib.DocumentTemplateUrl = destination;
                formsLib.Update();
            }
        }
        #endregion
    }



}
