/*
 * Describes the build flavors. Create maps each BuildType to a private subclass that reports its
 * id, its platform and its default locale. The base locale is "en". Only the Ios and Android
 * builds override it with "ru", so their Int variants, Develop and Web keep "en". Each Int variant
 * reports the same platform as its base build.
 */
using System.ComponentModel;

namespace Rambo.Configuration
{
    public abstract class Build
    {
        public enum BuildType
        {
            Android = 0,
            AndroidInt = 1,
            Develop = 2,
            Ios = 3,
            IosInt = 4,
            Web = 5,
        }

        public abstract BuildType Id { get; }
		

        public abstract PlatformType PlatformType { get; }
		
        

        /// <summary>
        /// Any value other than the six defined ones throws InvalidEnumArgumentException, for
        /// example (BuildType)6.
        /// </summary>
        public static Build Create(BuildType type)
        {
            switch (type)
            {
                case BuildType.Develop:
                    return new DevelopBuild();
                case BuildType.Ios:
                    return new IosBuild();
                case BuildType.IosInt:
                    return new IosIntBuild();
				case BuildType.Android:
                    return new AndroidBuild();
				case BuildType.AndroidInt:
                    return new AndroidIntBuild();
            	case BuildType.Web:
                    return new WebBuild();
                default:
                    throw new InvalidEnumArgumentException(
                        "Unknown BuildType value: " + type);
            }
        }
		
		/// <summary>
		/// Virtual; only IosBuild and AndroidBuild override it.
		/// </summary>
		public virtual string DefaultLocale
        {
            get { return "en"; }
        }

        #region Builds

        private class DevelopBuild : Build
        {
            public override BuildType Id { get { return BuildType.Develop; } }

            public override PlatformType PlatformType { get { return Configuration.PlatformType.Develop; } }
        }

        private class IosBuild : Build
        {
            public override BuildType Id { get { return BuildType.Ios; } }

            public override PlatformType PlatformType { get { return Configuration.PlatformType.Ios; } }

	        public override string DefaultLocale
	        {
	            get { return "ru"; }
	        }
        }

        /// <summary>
        /// Differs from IosBuild only in its Id and its default locale.
        /// </summary>
        private class IosIntBuild : Build
        {
            public override BuildType Id { get { return BuildType.IosInt; } }

            public override PlatformType PlatformType { get { return Configuration.PlatformType.Ios; } }
        }

		private class AndroidBuild : Build
        {
            public override BuildType Id { get { return BuildType.Android; } }

            public override PlatformType PlatformType { get { return Configuration.PlatformType.Android; } }

	        public override string DefaultLocale {
	            get { return "ru"; }
	        }
        }
		
		/// <summary>
		/// Differs from AndroidBuild only in its Id and its default locale.
		/// </summary>
		private class AndroidIntBuild : Build
        {
            public override BuildType Id { get { return BuildType.AndroidInt; } }

            public override PlatformType PlatformType { get { return Configuration.PlatformType.Android; } }
        }
		
		private class WebBuild : Build
        {
            public override BuildType Id { get { return BuildType.Web; } }

            public override PlatformType PlatformType { get { return Configuration.PlatformType.Web; } }
        }
        #endregion
    }
}
