// Stand-in for Unity's Java bridge and for the game's Android activity with its ad, analytics and
// store plug-in. The activity prints each call and never calls back; the plug-in's messages are
// typed at the host, as UnitySendMessage would deliver them.
using System;
using System.IO;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public virtual void Call(string methodName, params object[] args) => throw new NotSupportedException("no Java method " + methodName);
        public virtual T Call<T>(string methodName, params object[] args) => throw new NotSupportedException("no Java method " + methodName);
        public virtual T GetStatic<T>(string fieldName) => throw new NotSupportedException("no Java field " + fieldName);
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        readonly string className;

        /// <summary>
        /// Throws in the editor, as off a device.
        /// </summary>
        public AndroidJavaClass(string className)
        {
            if (Application.isEditor)
                throw new InvalidOperationException("no Java VM in the editor for " + className);
            this.className = className;
        }

        public override T GetStatic<T>(string fieldName)
        {
            if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity")
                return (T)(object)new AndroidActivity();
            return base.GetStatic<T>(fieldName);
        }
    }

    /// <summary>
    /// The activity keeps the folder that SetNativeAdsPath names; an ad is loaded when that folder
    /// holds mainImageNativeAd.png.
    /// </summary>
    public class AndroidActivity : AndroidJavaObject
    {
        static string nativeAdsPath;

        public override void Call(string methodName, params object[] args) => Call<object>(methodName, args);

        public override T Call<T>(string methodName, params object[] args)
        {
            Console.WriteLine("activity: " + methodName + "(" + string.Join(", ", args) + ")");
            switch (methodName)
            {
                case "SetNativeAdsPath":
                    nativeAdsPath = (string)args[0];
                    break;
                case "IsNativeAdLoaded":
                    return (T)(object)File.Exists(Path.Combine(nativeAdsPath ?? "", "mainImageNativeAd.png"));
                case "DeleteNativeAdsContent":
                    foreach (string file in Directory.GetFiles(nativeAdsPath))
                        File.Delete(file);
                    break;
            }
            return default;
        }
    }
}
