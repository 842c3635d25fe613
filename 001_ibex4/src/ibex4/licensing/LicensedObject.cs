using System;
using System.IO;
using System.IO.IsolatedStorage;
using ibex4.exceptions;
using ibex4.logging;

namespace ibex4.licensing {

    /// <summary>
    /// Tracks the evaluation period in the user's isolated storage for this assembly. All file
    /// access locks on the static m_lock, so every instance shares one state.
    /// </summary>
    internal sealed class LicensedObject : IDisposable {
        // Any change to TRIAL_LENGTH must require a change to the major release number.    
        public const long TRIAL_LENGTH = 30L;
        private static byte[] m_lock = new byte[0];
        private static bool m_daysLoaded;
        private static long m_daysToExpiry;

        public LicensedObject(){
        }

        /// <summary>
        /// Creates or overwrites data.dat with today's date. That date is the trial start that
        /// readTrialData measures from.
        /// </summary>
        private void createData(IsolatedStorageFile isoStore) {
            lock (m_lock) {
                IsolatedStorageFileStream userStream = new IsolatedStorageFileStream("data.dat", FileMode.Create, isoStore);
                StreamWriter userWriter = new StreamWriter(userStream);
                // Write the start date as content.
                long dt = DateTime.Today.Ticks;
                // Written as a plain integer tick count so readTrialData can parse it back with
                // Convert.ToInt64.
                userWriter.WriteLine("{0:#0}", dt);
                userWriter.Flush();
                userWriter.Close();
                userStream.Close();
            }
        }

        /// <summary>
        /// Sets m_daysToExpiry from the stored start date. A missing file or unparsable content
        /// surfaces as an exception for the caller to handle.
        /// </summary>
        private void readTrialData(IsolatedStorageFile isoStore) {
            StreamReader userReader = null;
            try {
                lock (m_lock) {
                    userReader = new StreamReader(new IsolatedStorageFileStream("data.dat", FileMode.Open, isoStore));
                    String days = userReader.ReadLine();
                    long l_days = Convert.ToInt64(days, 10);
                    long now = DateTime.Today.Ticks;
                    // Whole days since the start, rounded down. Example: a start 10 days ago gives
                    // elapsed 10 and leaves 20 of the 30 days.
                    long elapsed = (now-l_days) / (TimeSpan.TicksPerDay); 
                    // The test is strictly greater, so day 30 still runs with zero days left and
                    // day 31 throws.
                    if (elapsed > TRIAL_LENGTH) {
                        throw new EvaluationExpiredException();
                    }
                    m_daysToExpiry = TRIAL_LENGTH - elapsed;
                }
            }
            catch (EvaluationExpiredException ev) {
                throw ev;
            }
            catch (Exception ex) {
                throw ex;
            }
            finally {
                if (userReader != null) {
                    userReader.Close();
                }
            }
        }

        /// <summary>
        /// Throws EvaluationExpiredException only when the period is over. Any other failure lets
        /// the run go on.
        /// </summary>
        public void validateLicense() {
            IsolatedStorageFile isoStore = null;
            try {
                lock (m_lock) {
                    try {
                        isoStore = IsolatedStorageFile.GetUserStoreForAssembly();
                        // Not first evaluation run.
                        readTrialData(isoStore);
                    }
                    catch (EvaluationExpiredException tee) {
                        throw tee;
                    }
                    catch (DirectoryNotFoundException) {
                        // This is a feetchy error, and it happens. You get a file not
                        // available exception with this. Has something to do with 
                        // the location of the isolated storage data file.
                        // Not to worry, just gracefully fail.
                        return;
                    }
                    catch (Exception) {
                        // Any other read failure is taken as a first run. A new period starts from
                        // today, and if that cannot be written the run still goes on.
                        try {
                            createData(isoStore);
                        }
                        catch (Exception) {
                            // Cannot persist data. Let also user evaluate the product.
                            ;
                        }
                        return;
                    }
                }
            }
            catch (EvaluationExpiredException ev) {
                // Logged as severe before being passed on, so an expired trial always leaves a log
                // entry.
                Logger.getLogger().severe(ev.Message);
                throw ev;
            }
            catch (Exception ex) {
                Logger.getLogger().warning("Caught unexpected " + ex.GetType().Name + " accessing storage." + ex.Message, ex);
                return;
            }
            finally {
                if (isoStore != null) {
                    isoStore.Close();
                }
            }
            return;
        }

        /// <summary>
        /// The first call caches its result in static fields, so later calls on any instance never
        /// touch storage.
        /// </summary>
        public long getDaysToExpiry() {
            if (m_daysLoaded) {
                return m_daysToExpiry;
            }

            IsolatedStorageFile isoStore = null;
            try {
                lock (m_lock) {
                    isoStore = IsolatedStorageFile.GetUserStoreForAssembly();
                    try {
                        readTrialData(isoStore);
                    }
                    catch (Exception) {
                        // Unreadable or missing data reports the full trial length.
                        m_daysToExpiry = TRIAL_LENGTH;
                    }
                }
            }
            catch (DirectoryNotFoundException){
                // This is a fetchy error, and it happens. You get a file not
                // available exception with this. Has something to do with 
                // the location of the isolated storage data file.
                // Not to worry, just gracefully fail.
                m_daysLoaded = true;
                // When the storage itself cannot be reached, zero days is reported and cached.
                m_daysToExpiry = 0;
            }
            catch (IsolatedStorageException){
                m_daysLoaded = true;
                m_daysToExpiry = 0;
            }
            catch (Exception ex) {
                Logger.getLogger().warning("Caught unexpected " + ex.GetType().Name + " accessing storage." + ex.Message, ex);
                m_daysLoaded = true;
                m_daysToExpiry = 0;
            }
            finally {
                if (isoStore != null) {
                    isoStore.Close();
                }
            }

            // Set on the normal path too, so the value read here is the one every later call
            // returns.
            m_daysLoaded = true;
            return m_daysToExpiry;
        }
    
        ///<summary> 
        /// Implementation of IDisposable.
        /// </summary>
        public void Dispose() {
            // Nothing to release. Each method closes the store it opens in its own finally block.
            Dispose(true);
            GC.SuppressFinalize(this);
        } 

        /// <summary>
        /// Implementation of IDisposable.
        /// </summary>
        public void Dispose(Boolean disposing) {
            if (disposing) {}
        }
    }
}
