/*
 * Holds one swappable set of particle presets and maps names to them. The constructor fills five
 * effect slots with nested preset classes whose getters return fixed size, volume and speed
 * values. Instance builds that default lazily or takes a replacement through its setter. Callers
 * turn text into a ParticleType with ParseType, then get the preset from ParseParticle, which
 * reads whatever Instance holds at that moment, so a replaced config changes every later lookup.
 */
using UnityEngine;
using System;

namespace ScriptEngine
{
	public class ParticleConfig : BaseParticleConfig {
		/// <summary>
		/// Protected so outside code reaches the shared object through Instance; subclasses run
		/// this first and can then overwrite single slots.
		/// </summary>
		protected ParticleConfig()
		{
			this.Fire = new ParticleFire ();
			this.Smoke = new ParticleSmoke ();
			this.Rain = new ParticleRain ();
			this.Drop = new ParticleDrop ();
			this.Spark = new ParticleSpark ();
		}

		protected static ParticleConfig _Instance = null;

		public static ParticleConfig Instance {
			get {
				// Builds the default on first read; once the setter has stored a subclass, that
				// object is returned instead. Setting null makes the next read build a fresh
				// default.
				if (_Instance == null){
					_Instance = new ParticleConfig ();
				}
				return _Instance;
			}
			set {
				_Instance = value;
			}
		}

		public static ParticleType ParseType(string select)
		{
			// Only the input is uppercased, so "fire" becomes "FIRE" and equals the name of
			// ParticleType.FIRE. A null argument throws here.
			select = select.ToUpper ();
			foreach (ParticleType enm in Enum.GetValues(typeof(ParticleType)))
			{
				if (select == enm.ToString())
				{
					return enm;
				}
			}
			// Text matching no enum name yields NONE rather than an error.
			return ParticleType.NONE;
		}

		public static IParticleEffect ParseParticle(ParticleType type)
		{
			switch (type) 
			{
			case ParticleType.FIRE:			return ParticleConfig.Instance.Fire;
			case ParticleType.SMOKE:		return ParticleConfig.Instance.Smoke;
			case ParticleType.RAIN:			return ParticleConfig.Instance.Rain;
			case ParticleType.DROP:			return ParticleConfig.Instance.Drop;
			case ParticleType.SPARK:		return ParticleConfig.Instance.Spark;
			}
			// Reached for NONE and any type without a case, so callers must handle a null effect.
			return null;
		}

		public class ParticleFire : IParticleEffect {
			public float Size { get { return 4f; } }
			public float VolumeLittle { get { return 10; } }
			public float VolumeNormal { get { return 30; } }
			public float VolumeMuch { get { return 50; } }
			public float SpeedSlow { get { return -0.1f; } }
			public float SpeedNormal { get { return -0.2f; } }
			public float SpeedFast { get { return -0.3f; } }
		}

		public class ParticleSmoke : IParticleEffect {
			public float Size { get { return 30; } }
			public float VolumeLittle { get { return 5; } }
			public float VolumeNormal { get { return 15; } }
			public float VolumeMuch { get { return 30; } }
			public float SpeedSlow { get { return -0.1f; } }
			public float SpeedNormal { get { return -0.3f; } }
			public float SpeedFast { get { return -0.5f; } }
		}

		public class ParticleRain : IParticleEffect {
			public float Size { get { return 0.3f; } }
			public float VolumeLittle { get { return 30; } }
			public float VolumeNormal { get { return 60; } }
			public float VolumeMuch { get { return 90; } }
			public float SpeedSlow { get { return 0.2f; } }
			public float SpeedNormal { get { return 0.5f; } }
			public float SpeedFast { get { return 1; } }
		}

		public class ParticleDrop : IParticleEffect {
			public float Size { get { return 0.1f; } }
			public float VolumeLittle { get { return 5; } }
			public float VolumeNormal { get { return 15; } }
			public float VolumeMuch { get { return 30; } }
			public float SpeedSlow { get { return 0.01f; } }
			public float SpeedNormal { get { return 0.05f; } }
			public float SpeedFast { get { return 0.1f; } }
		}

		public class ParticleSpark : IParticleEffect {
			public float Size { get { return 0.05f; } }
			public float VolumeLittle { get { return 20; } }
			public float VolumeNormal { get { return 50; } }
			public float VolumeMuch { get { return 100; } }
			public float SpeedSlow { get { return -0.05f; } }
			public float SpeedNormal { get { return -0.1f; } }
			public float SpeedFast { get { return -0.2f; } }
		}
	}
}
