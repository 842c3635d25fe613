/*
 * Keeps named loggers in a static map and hands out the default one, which is created with a
 * console handler and a WARNING threshold when the class loads. Each level method passes a message
 * on only when the logger's threshold is at or below that level, so SEVERE is the highest level
 * and the most selective threshold. Enabled messages get the optional prefix, become a LogRecord
 * and are published to every non-null handler under a lock. Dispose, also called from the
 * finalizer, disposes and removes all handlers.
 */
using ibex4.collections;
using ibex4.exceptions;
using System;
using System.Text;

namespace ibex4.logging
{
    public class Logger : IDisposable
    {
        private const string DEFAULT_LOGGER = "xmlpdf";
        /// <summary>
        /// Maps names to Logger instances; all access goes through _loggersLock.
        /// </summary>
        private static ExtendedMap<object, object> _loggers = new ExtendedMap<object, object>();
        /// <summary>
        /// Empty arrays used only as lock objects; _handlersLock is static, so handler work is
        /// serialised across every logger.
        /// </summary>
        private static byte[] _loggersLock = new byte[0];
        private string _name;
        private static byte[] _handlersLock = new byte[0];
        private string _messagePrefix;
        ~Logger()
        {
            Dispose();
        }
        /// <summary>
        /// Creating the default logger here sets its WARNING threshold before any caller uses it.
        /// </summary>
        static Logger()
        {
            getLogger(DEFAULT_LOGGER).setLevel(Level.WARNING);
        }
        /// <summary>
        /// Lookup and creation happen under one lock so concurrent callers get the same instance; a
        /// missing entry reads as null and is replaced by a new logger.
        /// </summary>
        static private Logger getLogger(string name)
        {
            Logger logger = null;
            lock (_loggersLock)
            {
                logger = (Logger)_loggers[name];
                if (logger == null)
                {
                    logger = new Logger(name);
                    _loggers[name] = logger;
                }
            }
            return logger;
        }
        static public Logger getLogger()
        {
            return getLogger(DEFAULT_LOGGER);
        }
        private Level logLevel = Level.WARNING;
        private ibex4.formattingobjects.ExtendedList<object> _handlers = new ibex4.formattingobjects.ExtendedList<object>();
        /// <summary>
        /// Each logger starts with a ConsoleHandler; addHandler adds more, and clearHandlers
        /// removes all of them, the console one included.
        /// </summary>
        public Logger(string name)
        {
            _name = name;
            addHandler(new ConsoleHandler());
        }
        private Logger setMessagePrefix(string prefix)
        {
            _messagePrefix = prefix;
            return (this);
        }
        /// <summary>
        /// Levels outside 0 to SEVERE are ignored and the current level is kept; it returns this
        /// for chaining.
        /// </summary>
        public Logger setLevel(Level level)
        {
            if ((level >= 0) &&
                (level <= Level.SEVERE))
            {
                logLevel = level;
            }
            return (this);
        }
        public void warningUnsupportedAttributeValue(string attributeName, string value)
        {
            string key = attributeName + "." + value;
            warning("The attribute '" + attributeName +
                    "' currently does not support the value '" + value + "'");
        }
        public void warning(string msg)
        {
            warning(msg, null);
        }
        public void warning(string msg, Exception ex)
        {
            if (logLevel <= Level.WARNING)
            {
                log(Level.WARNING, msg, ex);
            }
        }
        public void warning(Exception ex)
        {
            if (logLevel <= Level.WARNING)
            {
                log(Level.WARNING, (string)null, ex);
            }
        }
        public void severe(string msg)
        {
            severe(msg, null);
        }
        public void severe(string msg, Exception ex)
        {
            if (logLevel <= Level.SEVERE)
            {
                log(Level.SEVERE, msg, ex);
            }
        }
        public void severe(Exception ex)
        {
            if (logLevel <= Level.SEVERE)
            {
                log(Level.SEVERE, ex);
            }
        }
        /// <summary>
        /// Skips the threshold check, so the message goes out at any level setting.
        /// </summary>
        public void always(string msg)
        {
            log(Level.ALWAYS, msg, null);
        }
        public Logger config(string msg)
        {
            return config(msg, null);
        }
        public Logger config(string msg, Exception ex)
        {
            if (logLevel <= Level.CONFIG)
            {
                log(Level.CONFIG, msg, ex);
            }
            return (this);
        }
        public void fine(string msg)
        {
            fine(msg, null);
        }
        public void fine(string msg, Exception ex)
        {
            if (logLevel <= Level.FINE)
            {
                log(Level.FINE, msg, ex);
            }
        }
        public void finer(string msg)
        {
            finer(msg, null);
        }
        public void finer(string msg, Exception ex)
        {
            if (logLevel <= Level.FINER)
            {
                log(Level.FINER, msg, ex);
            }
        }
        public Logger info(string msg)
        {
            info(msg, null);
            return (this);
        }
        public Logger info(Int64 number)
        {
            info(" " + number.ToString(), null);
            return (this);
        }
        public Logger info(StringBuilder msg)
        {
            info(msg.ToString(), null);
            return (this);
        }
        public void info(string msg, Exception ex)
        {
            if (logLevel <= Level.INFO)
            {
                log(Level.INFO, msg, ex);
            }
        }
        public void debug(string msg)
        {
        }
        /// <summary>
        /// Publishes at INFO without checking the threshold.
        /// </summary>
        public void debug(string msg, Exception ex)
        {
            log(Level.INFO, msg, ex);
        }
        /// <summary>
        /// Returns early when no handlers are registered. A null message becomes the prefix alone,
        /// and otherwise the prefix and a space are put in front.
        /// </summary>
        private void log(Level level, string msg, Exception exception)
        {
            lock (_handlersLock)
            {
                if (_handlers.Count == 0)
                {
                    return;
                }
            }
            if (_messagePrefix != null)
            {
                if (msg == null)
                {
                    msg = _messagePrefix;
                }
                else
                {
                    msg = _messagePrefix + " " + msg;
                }
            }
            LogRecord record = new LogRecord(level, msg, exception);
            lock (_handlersLock)
            {
                for (int i = 0; i < _handlers.Count; i++)
                {
                    Handler curh = (Handler)_handlers[i];
                    if (curh != null)
                    {
                        curh.publish(record);
                    }
                }
            }
        }
        /// <summary>
        /// Variant for exception-only records; the message is just the prefix, which may be null.
        /// </summary>
        private void log(Level level, Exception exception)
        {
            lock (_handlersLock)
            {
                if (_handlers.Count == 0)
                {
                    return;
                }
            }
            string msg = _messagePrefix;
            LogRecord record = new LogRecord(level, msg, exception);
            lock (_handlersLock)
            {
                for (int i = 0; i < _handlers.Count; i++)
                {
                    Handler curh = (Handler)_handlers[i];
                    if (curh != null)
                    {
                        curh.publish(record);
                    }
                }
            }
        }

        /// <summary>
        /// Appends under the shared lock and returns this so calls can be chained.
        /// </summary>
        public Logger addHandler(Handler h)
        {
            lock (_handlersLock)
            {
                _handlers.push_back(h);
            }
            return (this);
        }
        /// <summary>
        /// Handlers are disposed before the list is emptied; later messages then stop at the
        /// empty-list check in log.
        /// </summary>
        public Logger clearHandlers()
        {
            lock (_handlersLock)
            {
                foreach (Handler h in _handlers)
                {
                    h.Dispose();
                }
                _handlers.clear();
            }
            return (this);
        }
        public void Dispose()
        {
            clearHandlers();
        }
    }
}
