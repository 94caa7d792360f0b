/*
 * Wraps one Realm database instance with counting, lookup, search, insert and bulk-delete
 * operations for flights, cities, airlines, news items and notification ids. Every method goes
 * through the single _realm field opened in the constructor, so calls must come from the thread
 * that created the instance. Reads and deletes run inside a write transaction opened with
 * BeginWrite and committed before returning, while inserts use Realm.Write. Because Realm query
 * results are lazy, most reads call ToList so callers get a fixed list. City names are resolved
 * from codes by GetVilleName and GetVilleCode, which the flight searches and the by-company
 * inserts build on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Realms;

namespace ALSAVEX.Database
{
    /// <summary>
    /// Data access object for the app's local Realm store; each public method is one self-contained
    /// operation that opens and commits its own transaction.
    /// </summary>
    public class ToDoDatabase
    {
        /// <summary>
        /// Realm instance opened once in the constructor and shared by every method; Realm
        /// instances are tied to the thread that opened them.
        /// </summary>
        private Realm _realm;

        public ToDoDatabase()
        {
            // Open the default realm. We will be using this realm to save the data.
            Realms.RealmConfigurationBase realmConfiguration = Realms.RealmConfiguration.DefaultConfiguration;
            // The shared default configuration is changed in place before GetInstance is called,
            // so the schema version must be set first for it to apply to the realm opened on the
            // next line.
            realmConfiguration.SchemaVersion = 3;
            // GetInstance with no argument opens the realm described by the default configuration
            // set above.
            _realm = Realms.Realm.GetInstance();
        }

        #region Get Items

        /// <summary>
        /// Counts every stored object of the class named by the string, for example
        /// CountItem("Ville"); the name must match a class in the realm schema.
        /// </summary>
        public int CountItem(string class_name)
        {
            using (Transaction trans = _realm.BeginWrite())
            {
                var count = _realm.All(class_name).Count();
                trans.Commit();
                return count;
            }
        }

        /// <summary>
        /// Matches by substring on af_company, so a short fragment can count rows from several
        /// airlines whose names contain it.
        /// </summary>
        public int CountVolByCompany(string company_)
        {
            using (Transaction trans = _realm.BeginWrite())
            {
                var count = _realm.All<VolsByCompagnies>().Where(d => d.af_company.Contains(company_)).Count();
                trans.Commit();
                return count;
            }
        }

        /// <summary>
        /// Turns a city code, or two codes joined by "/", into display names; code_ville must not
        /// be null because Replace is called before any check.
        /// </summary>
        public string GetVilleName(string code_ville)
        {
            // Removing spaces first lets "AAA / BBB" split cleanly into "AAA" and "BBB".
            code_ville = code_ville.Replace(" ", "");
            if (code_ville.Contains("/"))
            {
                var name_ville = "";
                // Only the first two parts are used, so "AAA/BBB/CCC" ignores "CCC", and "AAA/"
                // looks up an empty second code.
                var splitStr = code_ville.Split('/');
                var code_ville1 = splitStr[0];
                var code_ville2 = splitStr[1];
                using (Transaction trans = _realm.BeginWrite())
                {
                    var items = _realm.All<Ville>().Where(d => d.code_ville == code_ville1);
                    trans.Commit();
                    // If several Ville rows share the code, the name of the last one enumerated is
                    // kept; if none match, name_ville stays "".
                    foreach (var i in items)
                    {
                        name_ville = i.name_ville;
                    }
                }

                var name_ville2 = "";
                using (Transaction trans2 = _realm.BeginWrite())
                {
                    var items = _realm.All<Ville>().Where(d => d.code_ville == code_ville2);
                    trans2.Commit();
                    foreach (var i in items)
                    {
                        name_ville2 = i.name_ville;
                    }
                }

                // Two codes give "Name1-Name2"; a code with no match leaves its side empty, for
                // example "Name1-".
                name_ville = name_ville + "-" + name_ville2;
                return name_ville;
            }
            else if (!string.IsNullOrEmpty(code_ville))
            {
                var name_ville = "";
                using (Transaction trans = _realm.BeginWrite())
                {
                    var items = _realm.All<Ville>().Where(d => d.code_ville == code_ville);
                    trans.Commit();
                    foreach (var i in items)
                    {
                        name_ville = i.name_ville;
                    }
                }
                return name_ville;
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Reverse of GetVilleName: finds the code whose city name equals name_ville, ignoring
        /// case, and returns "" when there is no match.
        /// </summary>
        public string GetVilleCode(string name_ville)
        {
            using (Transaction trans = _realm.BeginWrite())
            {
                var items = _realm.All<Ville>();
                trans.Commit();
                // Every Ville is loaded into memory so the comparison uses .NET ToLower rather
                // than a Realm query; name_ville must not be null.
                List<Ville> villes = items.ToList();
                var villes_found = villes.Where(d => d.name_ville.ToLower() == name_ville.ToLower());
                var code_ville = "";
                // When several cities share the name, the code of the last one in the list wins.
                foreach (var r in villes_found)
                {
                    code_ville = r.code_ville;
                }
                return code_ville;
            }
        }

        /// <summary>
        /// Searches arriving flights (origin not "_") three ways: slug containing the upper-cased
        /// expression, company containing it, and origin equal to the city code whose name equals
        /// the expression.
        /// </summary>
        public System.Collections.Generic.IEnumerable<Vols> SearchArrivee(string expression)
        {
            string expression_upper = expression.ToUpper();
            IQueryable<Vols> volsItems;
            using (Transaction trans = _realm.BeginWrite())
            {
                // The expression is upper-cased before matching, so the text stored in slug and
                // af_company must be upper case to match; SaveItemVol2 and SaveItemVol3 upper-case
                // af_company when storing it.
                volsItems = _realm.All<Vols>().Where(i => i.af_origin != "_" && i.slug.Contains(expression_upper));
                trans.Commit();
            }

            IQueryable<Vols> volsItemsByCompany;
            using (Transaction trans = _realm.BeginWrite())
            {
                volsItemsByCompany = _realm.All<Vols>().Where(i => i.af_origin != "_" && i.af_company.Contains(expression_upper));
                trans.Commit();
            }

            // The city lookup uses the expression as typed, because GetVilleCode already compares
            // names without regard to case.
            string code_ville_searched = GetVilleCode(expression);
            // When the stored code holds two codes joined by "/", only the first one is matched
            // against af_origin.
            if (code_ville_searched.Contains("/"))
            {
                var splitStr = code_ville_searched.Split('/');
                code_ville_searched = splitStr[0];
            }
            IQueryable<Vols> volsItemsByCity;
            using (Transaction trans = _realm.BeginWrite())
            {
                volsItemsByCity = _realm.All<Vols>().Where(i => i.af_origin != "_" && i.af_origin == code_ville_searched);
                trans.Commit();
            }

            // Each ToList call below runs its query again. Traced case by case, the net result is
            // this: any slug match returns the slug matches. With no slug match, company matches
            // alone, city matches alone, or both joined by Union are returned, and an empty list
            // comes back when nothing matches.
            if (volsItems.ToList().Count == 0)
            {
                if (volsItemsByCompany.ToList().Count != 0 && volsItemsByCity.ToList().Count == 0)
                {
                    return volsItemsByCompany.ToList().Distinct();
                }
                else if (volsItemsByCompany.ToList().Count == 0 && volsItemsByCity.ToList().Count != 0)
                {
                    return volsItemsByCity.ToList().Distinct();
                }
                else if (volsItemsByCompany.ToList().Count != 0)
                {
                    // Union returns each element once, using the element type's equality, so a
                    // flight found both by company and by city is not listed twice.
                    return volsItemsByCompany.ToList().Union(volsItemsByCity.ToList());
                }
            }
            else
            {
                if (volsItemsByCompany.ToList().Count == 0)
                {
                    if (volsItems.ToList().Count != 0 && volsItemsByCity.ToList().Count == 0)
                    {
                        return volsItems.ToList().Distinct();
                    }
                    else if (volsItems.ToList().Count == 0 && volsItemsByCity.ToList().Count != 0)
                    {
                        return volsItemsByCity.ToList().Distinct();
                    }
                }
                else
                {
                    if (volsItemsByCity.ToList().Count == 0)
                    {
                        if (volsItems.ToList().Count != 0 && volsItemsByCompany.ToList().Count == 0)
                        {
                            return volsItems.ToList().Distinct();
                        }
                        else if (volsItems.ToList().Count == 0 && volsItemsByCompany.ToList().Count != 0)
                        {
                            return volsItemsByCompany.ToList().Distinct();
                        }
                    }
                }
            }
            // Reached whenever slug matches exist but none of the branches above returned, and
            // when all three queries are empty, so the result is then the slug matches or an empty
            // list.
            return volsItems.ToList();
        }

        /// <summary>
        /// Same search as SearchArrivee, but for departing flights: it filters on af_destination
        /// instead of af_origin, and its single-source results are returned without Distinct.
        /// </summary>
        public System.Collections.Generic.IEnumerable<Vols> SearchDepart(string expression)
        {
            string expression_upper = expression.ToUpper();
            IQueryable<Vols> volsItems;
            using (Transaction trans = _realm.BeginWrite())
            {
                volsItems = _realm.All<Vols>().Where(i => i.af_destination != "_" && i.slug.Contains(expression_upper));
                trans.Commit();
            }

            IQueryable<Vols> volsItemsByCompany;
            using (Transaction trans = _realm.BeginWrite())
            {
                volsItemsByCompany = _realm.All<Vols>().Where(i => i.af_destination != "_" && i.af_company.Contains(expression_upper));
                trans.Commit();
            }

            // The city name is resolved to a code and compared with af_destination; as above, only
            // the first part of a "/" code is used.
            string code_ville_searched = GetVilleCode(expression);
            if (code_ville_searched.Contains("/"))
            {
                var splitStr = code_ville_searched.Split('/');
                code_ville_searched = splitStr[0];
            }

            IQueryable<Vols> volsItemsByCity;
            using (Transaction trans = _realm.BeginWrite())
            {
                volsItemsByCity = _realm.All<Vols>().Where(i => i.af_destination != "_" && i.af_destination == code_ville_searched);
                trans.Commit();
            }

            // Same decision tree as SearchArrivee: slug matches take precedence; otherwise
            // company, city or their Union, falling back to an empty list.
            if (volsItems.ToList().Count == 0)
            {
                if (volsItemsByCompany.ToList().Count != 0 && volsItemsByCity.ToList().Count == 0)
                {
                    return volsItemsByCompany.ToList();
                }
                else if (volsItemsByCompany.ToList().Count == 0 && volsItemsByCity.ToList().Count != 0)
                {
                    return volsItemsByCity.ToList();
                }
                else if (volsItemsByCompany.ToList().Count != 0)
                {
                    return volsItemsByCompany.ToList().Union(volsItemsByCity.ToList());
                }
            }
            else
            {
                if (volsItemsByCompany.ToList().Count == 0)
                {
                    if (volsItems.ToList().Count != 0 && volsItemsByCity.ToList().Count == 0)
                    {
                        return volsItems.ToList();
                    }
                    else if (volsItems.ToList().Count == 0 && volsItemsByCity.ToList().Count != 0)
                    {
                        return volsItemsByCity.ToList();
                    }
                }
                else
                {
                    if (volsItemsByCity.ToList().Count == 0)
                    {
                        if (volsItems.ToList().Count != 0 && volsItemsByCompany.ToList().Count == 0)
                        {
                            return volsItems.ToList();
                        }
                        else if (volsItems.ToList().Count == 0 && volsItemsByCompany.ToList().Count != 0)
                        {
                            return volsItemsByCompany.ToList();
                        }
                    }
                }
            }
            return volsItems.ToList();
        }

        #endregion

        #region Delete Items

        /// <summary>
        /// Removes every Vol object; this is a different class from the Vols objects cleared by
        /// DeleteVols.
        /// </summary>
        public void DeleteVol()
        {
            using (Transaction trans = _realm.BeginWrite())
            {
                _realm.RemoveAll<Vol>();
                trans.Commit();
            }
        }

        /// <summary>
        /// Clears the city table, after which GetVilleName and GetVilleCode return "" until cities
        /// are saved again.
        /// </summary>
        public void DeleteVille()
        {
            using (Transaction trans = _realm.BeginWrite())
            {
                _realm.RemoveAll<Ville>();
                trans.Commit();
            }
        }

        public void DeleteCompagnies()
        {
            using (Transaction trans = _realm.BeginWrite())
            {
                _realm.RemoveAll<Compagnies>();
                trans.Commit();
            }
        }

        #endregion

        #region Save Items

        /// <summary>
        /// The airline name is stored upper-cased, which is what lets GetCompagnies exclude names
        /// by exact upper-case comparison.
        /// </summary>
        public void SaveCompagnies(string compagnie_name, string compagnie_logo, string url_compagny)
        {
            _realm.Write(() =>
            {
                // Passing false for update inserts a new object instead of merging into an
                // existing one, so calling this twice stores two rows unless the class has a
                // primary key, in which case the duplicate makes Add throw.
                _realm.Add(new Compagnies
                {
                    name_company = compagnie_name.ToUpper(),
                    logo_company = compagnie_logo,
                    url_company = url_compagny
                }, false);
            });
        }

        /// <summary>
        /// City code and name are stored exactly as given; GetVilleName strips spaces from its
        /// input, so codes saved with spaces will not match.
        /// </summary>
        public void SaveItemVille(string code_ville_, string name_ville_)
        {
            _realm.Write(() =>
            {
                _realm.Add(new Ville { code_ville = code_ville_, name_ville = name_ville_ }, false);
            });
        }

        /// <summary>
        /// Each call appends another NotifID row; GetNotif returns them all and DeleteNotif clears
        /// them.
        /// </summary>
        public void SaveNotif(string id_)
        {
            _realm.Write(() =>
            {
                _realm.Add(new NotifID { id_string = id_ }, false);
            });
        }

        #endregion

        /// <summary>
        /// The results are copied into a List so the caller does not get a live Realm collection.
        /// </summary>
        public List<NotifID> GetNotif()
        {
            using (Transaction trans = _realm.BeginWrite())
            {
                var items = _realm.All<NotifID>();
                trans.Commit();

                return items.ToList();
            }
        }

        public void DeleteNotif()
        {
            using (Transaction trans = _realm.BeginWrite())
            {
                _realm.RemoveAll<NotifID>();
                trans.Commit();
            }
        }

        /// <summary>
        /// Returns the airline's flights that have an arrival date and an origin, meaning both
        /// differ from "_"; the company is matched by substring.
        /// </summary>
        public IEnumerable<VolsByCompagnies> GetVolByCompanyArrivee(string company_)
        {
            using (Transaction trans = _realm.BeginWrite())
            {
                var items = _realm.All<VolsByCompagnies>().Where(d => d.af_company.Contains(company_) && d.af_flight_date_arrival != "_" && d.af_origin != "_");
                trans.Commit();

                return items.ToList();
            }
        }

        /// <summary>
        /// Deletes only the rows whose af_company contains company_, inside one transaction, so all
        /// of them are removed together when it commits.
        /// </summary>
        public void DeleteVolByCompagnies(string company_)
        {
            using (Transaction trans = _realm.BeginWrite())
            {
                var items = _realm.All<VolsByCompagnies>().Where(d => d.af_company.Contains(company_));
                foreach (var i in items)
                {
                    _realm.Remove(i);
                }
                trans.Commit();
            }
        }

        /// <summary>
        /// Counterpart of GetVolByCompanyArrivee for departures: it requires a departure date and a
        /// destination other than "_".
        /// </summary>
        public IEnumerable<VolsByCompagnies> GetVolByCompanyDepart(string company_)
        {
            using (Transaction trans = _realm.BeginWrite())
            {
                var items = _realm.All<VolsByCompagnies>().Where(d => d.af_company.Contains(company_) && d.af_flight_date_departure != "_" && d.af_destination != "_");
                trans.Commit();

                return items.ToList();
            }
        }

        /// <summary>
        /// Stores one Vol row; only compagnie is upper-cased, and every other field is kept as
        /// passed.
        /// </summary>
        public void SaveItemVol(string jour_, string numero_vol_, string type_avion_, string compagnie_, string provenance_, string heure_arrivee_, string heure_depart_, string destination_, string arrivee_)
        {
            _realm.Write(() =>
            {
                _realm.Add(new Vol { jour = jour_, numero_vol = numero_vol_, type_avion = type_avion_, compagnie = compagnie_.ToUpper(), provenance = provenance_, heure_arrivee = heure_arrivee_, heure_depart = heure_depart_, destination = destination_, arrivee = arrivee_ }, false);
            });
        }

        /// <summary>
        /// Stores a Vols row with the full set of text fields; af_company is upper-cased so that
        /// SearchArrivee and SearchDepart, which upper-case the search text, can match it.
        /// </summary>
        public void SaveItemVol2(string link_, string description_, string slug_, string af_flight_day_, string af_company_, string af_origin_, string af_plane_, string af_flight_date_arrival_, string af_flight_date_departure_, string af_destination_, string af_note_, string arrivee_)
        {
            _realm.Write(() =>
            {
                _realm.Add(new Vols
                {
                    link = link_,
                    description = description_,
                    slug = slug_,
                    af_flight_day = af_flight_day_,
                    af_company = af_company_.ToUpper(),
                    af_origin = af_origin_,
                    af_plane = af_plane_,
                    af_flight_date_arrival = af_flight_date_arrival_,
                    af_flight_date_departure = af_flight_date_departure_,
                    af_destination = af_destination_,
                    af_note = af_note_,
                    arrivee = arrivee_
                }, false);
            });
        }

        public void SaveItemVolByCompagnies(string slug_, string af_flight_day_, string af_company_, string af_origin_, string af_flight_date_arrival_, string af_flight_date_departure_, string af_destination_, string arrivee_, string logo_company_)
        {
            // Names are resolved before Realm.Write opens its transaction, because GetVilleName
            // opens write transactions of its own and Realm does not allow one write transaction
            // inside another.
            string origin_name = GetVilleName(af_origin_);
            string destination_name = GetVilleName(af_destination_);
            _realm.Write(() =>
            {
                // af_origin_name is the code, a space, then the resolved name; with no match for
                // "AAA" it becomes "AAA " with a trailing space.
                _realm.Add(new VolsByCompagnies
                {
                    slug = slug_,
                    af_flight_day = af_flight_day_,
                    af_company = af_company_.ToUpper(),
                    af_origin = af_origin_,
                    af_origin_name = af_origin_ + " " + origin_name,
                    af_flight_date_arrival = af_flight_date_arrival_,
                    af_flight_date_departure = af_flight_date_departure_,
                    af_destination = af_destination_,
                    af_destination_name = af_destination_ + " " + destination_name,
                    arrivee = arrivee_,
                    logo_company = logo_company_,
                    date_Save = DateTimeOffset.Now
                }, false);
            });
        }

        /// <summary>
        /// Same as SaveItemVolByCompagnies but writes into the Vols table that the search and sort
        /// methods read; its date_Save is what GetDateSave reports.
        /// </summary>
        public void SaveItemVol3(string slug_, string af_flight_day_, string af_company_, string af_origin_, string af_flight_date_arrival_, string af_flight_date_departure_, string af_destination_, string arrivee_, string logo_company_)
        {
            string origin_name = GetVilleName(af_origin_);
            string destination_name = GetVilleName(af_destination_);
            _realm.Write(() =>
            {
                _realm.Add(new Vols
                {
                    slug = slug_,
                    af_flight_day = af_flight_day_,
                    af_company = af_company_.ToUpper(),
                    af_origin = af_origin_,
                    af_origin_name = af_origin_ + " " + origin_name,
                    af_flight_date_arrival = af_flight_date_arrival_,
                    af_flight_date_departure = af_flight_date_departure_,
                    af_destination = af_destination_,
                    af_destination_name = af_destination_ + " " + destination_name,
                    arrivee = arrivee_,
                    logo_company = logo_company_,
                    date_Save = DateTimeOffset.Now
                }, false);
            });
        }

        /// <summary>
        /// Stores one news item with its dates as given; nothing is upper-cased, so
        /// SearchActualites matches the text as stored.
        /// </summary>
        public void SaveItemActualites(DateTimeOffset date_gmt, DateTimeOffset modified_gmt, string link, string featured_media, string title, string excerpt, string excerpt_complete)
        {
            _realm.Write(() =>
            {
                _realm.Add(new Actualites
                {
                    date_gmt = date_gmt,
                    modified_gmt = modified_gmt,
                    link = link,
                    featured_media = featured_media,
                    title = title,
                    excerpt = excerpt,
                    excerpt_complete = excerpt_complete
                }, false);
            });
        }

        public void DeleteActualites()
        {
            using (Transaction trans = _realm.BeginWrite())
            {
                _realm.RemoveAll<Actualites>();
                trans.Commit();
            }
        }

        /// <summary>
        /// Clears all Vols rows, which empties every search, sort and GetDateSave result until new
        /// ones are saved.
        /// </summary>
        public void DeleteVols()
        {
            using (Transaction trans = _realm.BeginWrite())
            {
                _realm.RemoveAll<Vols>();
                trans.Commit();
            }
        }

        /// <summary>
        /// Removes every VolsByCompagnies row, unlike DeleteVolByCompagnies, which removes only one
        /// airline's rows.
        /// </summary>
        public void DeleteVolByCompagnie()
        {
            using (Transaction trans = _realm.BeginWrite())
            {
                _realm.RemoveAll<VolsByCompagnies>();
                trans.Commit();
            }
        }

        /// <summary>
        /// Returns date_Save of the last Vols row enumerated; with no rows it returns a default
        /// DateTimeOffset, whose tick count is zero.
        /// </summary>
        public DateTimeOffset GetDateSave()
        {
            var date_save = new DateTimeOffset();
            using (Transaction trans = _realm.BeginWrite())
            {
                var items = _realm.All<Vols>();
                foreach (var i in items)
                {
                    date_save = i.date_Save;
                }
                trans.Commit();
            }

            return date_save;
        }

        /// <summary>
        /// Arrival list: rows with an arrival date and origin other than "_", ordered by the
        /// arrival date string; that is string order, not time order.
        /// </summary>
        public IEnumerable<Vols> GetArrivalItems()
        {
            using (Transaction trans = _realm.BeginWrite())
            {
                var items = _realm.All<Vols>().Where(i => i.af_flight_date_arrival != "_" && i.af_origin != "_").OrderBy(i => i.af_flight_date_arrival);
                trans.Commit();

                return items.ToList();
            }
        }

        public IEnumerable<Compagnies> GetCompagnies()
        {
            using (Transaction trans = _realm.BeginWrite())
            {
                // Names are compared exactly, and SaveCompagnies stores them upper-cased, so these
                // three airlines never appear in the returned list.
                var items = _realm.All<Compagnies>().Where(i => i.name_company != "DELTA" && i.name_company != "TURKISH AIRLINES" && i.name_company != "KLM");
                trans.Commit();

                return items.ToList();
            }
        }

        public IEnumerable<Vols> GetDepartureItems()
        {
            using (Transaction trans = _realm.BeginWrite())
            {
                var items = _realm.All<Vols>().Where(i => i.af_flight_date_departure != "_" && i.af_destination != "_").OrderBy(i => i.af_flight_date_departure);
                trans.Commit();

                return items.ToList();
            }
        }

        /// <summary>
        /// Copies each Vols row into a plain VolsClass so the data can be used without the realm;
        /// arrivee is always set to the fixed string shown, not to the stored value.
        /// </summary>
        public List<VolsClass> GetOldItems()
        {
            List<VolsClass> old_vols = new List<VolsClass>();
            using (Transaction trans = _realm.BeginWrite())
            {
                var items = _realm.All<Vols>();
                trans.Commit();

                foreach (var item in items)
                {
                    old_vols.Add(new VolsClass { af_company = item.af_company, af_destination = item.af_destination, af_flight_date_arrival = item.af_flight_date_arrival, af_flight_date_departure = item.af_flight_date_departure, af_flight_day = item.af_flight_day, af_origin = item.af_origin, slug = item.slug, arrivee="LFW" });
                }                                                            
                return old_vols;
            }
        }

        public IEnumerable<Actualites> GetActualites()
        {
            using (Transaction trans = _realm.BeginWrite())
            {
                var items = _realm.All<Actualites>();
                trans.Commit();

                return items.ToList();
            }
        }

        /// <summary>
        /// Returns items whose title or complete excerpt contains the expression as typed; the
        /// search text is not upper- or lower-cased here.
        /// </summary>
        public IEnumerable<Actualites> SearchActualites(string expression)
        {
            using (Transaction trans = _realm.BeginWrite())
            {
                var items = _realm.All<Actualites>().Where(i => i.title.Contains(expression) || i.excerpt_complete.Contains(expression));
                trans.Commit();

                return items.ToList();
            }
        }

        /// <summary>
        /// The next eight methods share the departure or arrival filter and differ only in sort key
        /// and direction. ZA sorts by company descending, AZ by company ascending, 21 by the date
        /// string descending and 12 by the date string ascending.
        /// </summary>
        public IEnumerable<Vols> GetDepartureSortZA()
        {
            using (Transaction trans = _realm.BeginWrite())
            {
                var items = _realm.All<Vols>().Where(i => i.af_flight_date_departure != "_" && i.af_destination != "_").OrderByDescending(i => i.af_company);
                trans.Commit();

                return items.ToList();
            }
        }

        public IEnumerable<Vols> GetDepartureSortAZ()
        {
            using (Transaction trans = _realm.BeginWrite())
            {
                var items = _realm.All<Vols>().Where(i => i.af_flight_date_departure != "_" && i.af_destination != "_").OrderBy(i => i.af_company);
                trans.Commit();

                return items.ToList();
            }
        }

        public IEnumerable<Vols> GetDepartureSort21()
        {
            using (Transaction trans = _realm.BeginWrite())
            {
                var items = _realm.All<Vols>().Where(i => i.af_flight_date_departure != "_" && i.af_destination != "_").OrderByDescending(i => i.af_flight_date_departure);
                trans.Commit();

                return items.ToList();
            }
        }

        /// <summary>
        /// Same query and order as GetDepartureItems.
        /// </summary>
        public IEnumerable<Vols> GetDepartureSort12()
        {
            using (Transaction trans = _realm.BeginWrite())
            {
                var items = _realm.All<Vols>().Where(i => i.af_flight_date_departure != "_" && i.af_destination != "_").OrderBy(i => i.af_flight_date_departure);
                trans.Commit();

                return items.ToList();
            }
        }

        /// <summary>
        /// Arrival variant of the sorts: the filter requires an arrival date and an origin other
        /// than "_".
        /// </summary>
        public IEnumerable<Vols> GetArrivalSortZA()
        {
            using (Transaction trans = _realm.BeginWrite())
            {
                var items = _realm.All<Vols>().Where(i => i.af_flight_date_arrival != "_" && i.af_origin != "_").OrderByDescending(i => i.af_company);
                trans.Commit();

                return items.ToList();
            }
        }

        public IEnumerable<Vols> GetArrivalSortAZ()
        {
            using (Transaction trans = _realm.BeginWrite())
            {
                var items = _realm.All<Vols>().Where(i => i.af_flight_date_arrival != "_" && i.af_origin != "_").OrderBy(i => i.af_company);
                trans.Commit();

                return items.ToList();
            }
        }

        public IEnumerable<Vols> GetArrivalSort21()
        {
            using (Transaction trans = _realm.BeginWrite())
            {
                var items = _realm.All<Vols>().Where(i => i.af_flight_date_arrival != "_" && i.af_origin != "_").OrderByDescending(i => i.af_flight_date_arrival);
                trans.Commit();

                return items.ToList();
            }
        }

        /// <summary>
        /// Same query and order as GetArrivalItems.
        /// </summary>
        public IEnumerable<Vols> GetArrivalSort12()
        {
            using (Transaction trans = _realm.BeginWrite())
            {
                var items = _realm.All<Vols>().Where(i => i.af_flight_date_arrival != "_" && i.af_origin != "_").OrderBy(i => i.af_flight_date_arrival);
                trans.Commit();

                return items.ToList();
            }
        }
    }
}
