// Stand-in for Apple's Foundation framework on iOS, written from the app's calls; not its code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;

namespace Foundation
{
    public class NSObject : IDisposable
    {
        /// <summary>
        /// Queues the action on the main run loop and returns at once.
        /// </summary>
        public void InvokeOnMainThread(Action action)
        {
            // Unlike Xamarin.iOS, which runs the action and waits for it, this queues it, as
            // BeginInvokeOnMainThread does.
            NSRunLoop.Main.Post(action, 0);
        }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }

    public class NSString : NSObject
    {
        readonly string value;

        public NSString(string value)
        {
            this.value = value;
        }

        public override string ToString()
        {
            return value;
        }

        public override bool Equals(object obj)
        {
            return obj is NSString other && other.value == value;
        }

        public override int GetHashCode()
        {
            return value == null ? 0 : value.GetHashCode();
        }
    }

    public class NSNumber : NSObject
    {
        readonly double value;

        public NSNumber(double value)
        {
            this.value = value;
        }

        public override string ToString()
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }
    }

    public class NSDictionary : NSObject
    {
        readonly Dictionary<NSObject, NSObject> items = new Dictionary<NSObject, NSObject>();

        public static NSDictionary FromObjectsAndKeys(NSObject[] objects, NSObject[] keys)
        {
            NSDictionary dictionary = new NSDictionary();
            for (int i = 0; i < keys.Length; i++)
            {
                dictionary.items[keys[i]] = objects[i];
            }
            return dictionary;
        }

        public NSObject[] Keys
        {
            get { return items.Keys.ToArray(); }
        }

        public NSObject ObjectForKey(NSObject key)
        {
            items.TryGetValue(key, out NSObject value);
            return value;
        }

        public NSObject ValueForKey(NSString key)
        {
            return ObjectForKey(key);
        }
    }

    public class NSSet : NSObject
    {
        readonly NSObject[] objects;

        public NSSet(params NSObject[] objects)
        {
            this.objects = objects;
        }

        public NSObject AnyObject
        {
            get { return objects.Length == 0 ? null : objects[0]; }
        }
    }

    public class NSError : NSObject
    {
        public NSError(NSString domain, nint code, NSDictionary userInfo)
        {
            Domain = domain.ToString();
            Code = code;
            UserInfo = userInfo;
        }

        public string Domain { get; }
        public nint Code { get; }
        public NSDictionary UserInfo { get; }

        public string LocalizedDescription
        {
            get { return UserInfo?.ObjectForKey(new NSString("NSLocalizedDescription"))?.ToString(); }
        }

        public override string ToString()
        {
            return $"Error Domain={Domain} Code={Code} \"{LocalizedDescription}\"";
        }
    }

    public class NSUrl : NSObject
    {
        NSUrl()
        {
        }

        /// <summary>
        /// A file URL for a path.
        /// </summary>
        public NSUrl(string path, bool isDir)
        {
            // Unlike Foundation, characters such as spaces are not percent-encoded and a relative
            // path is not made absolute.
            AbsoluteString = "file://" + path + (isDir && !path.EndsWith("/") ? "/" : "");
        }

        public static NSUrl FromString(string url)
        {
            // Unlike Foundation, which also accepts a relative URL string, a string that is not an
            // absolute URI gives null here.
            return Uri.TryCreate(url, UriKind.Absolute, out _) ? new NSUrl { AbsoluteString = url } : null;
        }

        public string AbsoluteString { get; private set; }

        public override string ToString()
        {
            return AbsoluteString;
        }
    }

    public class NSUrlRequest : NSObject
    {
        public static NSUrlRequest FromUrl(NSUrl url)
        {
            return new NSUrlRequest { Url = url };
        }

        public NSUrl Url { get; private set; }
    }

    public class NSDate : NSObject
    {
        internal DateTime Value;

        public static NSDate FromTimeIntervalSinceNow(double seconds)
        {
            return new NSDate { Value = DateTime.UtcNow.AddSeconds(seconds) };
        }
    }

    /// <summary>
    /// The main run loop: actions queued from any thread run, once due, on the thread that runs
    /// the loop.
    /// </summary>
    public class NSRunLoop : NSObject
    {
        public static NSRunLoop Main { get; } = new NSRunLoop();

        readonly List<(DateTime due, Action action)> queue = new List<(DateTime, Action)>();

        internal void Post(Action action, double delaySeconds)
        {
            lock (queue)
            {
                queue.Add((DateTime.UtcNow.AddSeconds(delaySeconds), action));
                Monitor.PulseAll(queue);
            }
        }

        /// <summary>
        /// Runs the due actions in the order they were queued until the date.
        /// </summary>
        public void RunUntil(NSDate date)
        {
            while (true)
            {
                Action action;
                lock (queue)
                {
                    DateTime now = DateTime.UtcNow;
                    int index = queue.FindIndex(item => item.due <= now);
                    if (index < 0)
                    {
                        if (now >= date.Value)
                        {
                            return;
                        }
                        DateTime wake = queue.Select(item => item.due).Append(date.Value).Min();
                        Monitor.Wait(queue, wake - now);
                        continue;
                    }
                    action = queue[index].action;
                    queue.RemoveAt(index);
                }
                action?.Invoke();
            }
        }
    }

    public class NSNotification : NSObject
    {
        public NSNotification(NSDictionary userInfo)
        {
            UserInfo = userInfo;
        }

        public NSDictionary UserInfo { get; }
    }

    public class NSNotificationCenter : NSObject
    {
        public static NSNotificationCenter DefaultCenter { get; } = new NSNotificationCenter();

        readonly List<(string name, Action<NSNotification> handler)> observers = new List<(string, Action<NSNotification>)>();

        public NSObject AddObserver(NSString aName, Action<NSNotification> notify)
        {
            lock (observers)
            {
                observers.Add((aName.ToString(), notify));
            }
            return new NSObject();
        }

        /// <summary>
        /// Calls the observers of the name on the posting thread.
        /// </summary>
        public void PostNotificationName(string aName, NSObject anObject, NSDictionary aUserInfo)
        {
            NSNotification notification = new NSNotification(aUserInfo);
            List<Action<NSNotification>> handlers;
            lock (observers)
            {
                handlers = observers.Where(item => item.name == aName).Select(item => item.handler).ToList();
            }
            foreach (Action<NSNotification> handler in handlers)
            {
                handler(notification);
            }
        }
    }

    /// <summary>
    /// The app's bundle is the folder the app runs from.
    /// </summary>
    public class NSBundle : NSObject
    {
        public static NSBundle MainBundle { get; } = new NSBundle();

        /// <summary>
        /// The path of the bundled file, or null when the bundle has none.
        /// </summary>
        public string PathForResource(string name, string ofType)
        {
            string path = Path.Combine(AppContext.BaseDirectory, string.IsNullOrEmpty(ofType) ? name : name + "." + ofType);
            return File.Exists(path) ? path : null;
        }
    }

    public enum NSSearchPathDirectory : ulong
    {
        CachesDirectory = 13,
    }

    public enum NSSearchPathDomain : ulong
    {
        User = 1,
    }

    public static class NSSearchPath
    {
        /// <summary>
        /// The user's Caches folder is $HOME/Library/Caches, made when missing.
        /// </summary>
        public static string[] GetDirectories(NSSearchPathDirectory directory, NSSearchPathDomain domainMask, bool expandTilde)
        {
            if (directory != NSSearchPathDirectory.CachesDirectory || domainMask != NSSearchPathDomain.User)
            {
                // Other directories give an empty array here, while iOS has paths for them.
                return new string[0];
            }
            string home = Environment.GetEnvironmentVariable("HOME") ?? Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
            string caches = Path.Combine(home, "Library", "Caches");
            Directory.CreateDirectory(caches);
            return new[] { expandTilde ? caches : "~/Library/Caches" };
        }
    }
}
