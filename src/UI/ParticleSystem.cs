/*
 * A MonoBehaviour that spawns Particle images under its transform and steps them in FixedUpdate
 * while its phase is Play. Most settings are arrays holding either one fixed value or a min and
 * max pair, and an empty end array makes particles keep their start value. Awake fills in
 * defaults, which the Set methods or SetArguments can replace. Each fixed step first updates every
 * live particle, any of which may destroy itself, then Emission adds at most one new particle,
 * limited by emissionRate and maxParticles. CreateParticle places each new particle on the chosen
 * shape, sizes it to the source sprite, and keeps it in particles until DestroyParticle removes
 * it.
 */
using System.Collections.Generic;

using UnityEngine;
using ValvaTix;

namespace ValvaTix.UI
{
	public partial class ParticleSystem
		: MonoBehaviour
	{
		#region Tip

		/// <summary>
		///  무작위 값을 사용하여 입자 시스템을 제어하는 값을 가진 배열의 경우,
		///  무작위 값을 1개 또는 2개로 지정하는 방법을 결정할 수 있습니다.
		///  1개인 경우 무작위 값은 입자 시스템 실행 기간 동안 변경되지 않습니다.
		///  2개인 경우 무작위 값은 최솟값과 최댓값 사이가 됩니다.
		/// </summary>

		#endregion

		#region Enum

		public enum Phase
		{
			Play,
			Pause,
			Stop
		}

		public enum Shape
		{
			Circle,
			Sphere,
			Rectangle,
			Box
		}

		public enum SimulationSpace
		{
			Local,
			World
		}
		#endregion

		/// <summary>
		/// CreateParticle adds to this list and DestroyParticle removes from it.
		/// </summary>
		public List<Particle>			particles;
		public Phase					phase;
		public Sprite					source;
		/// <summary>
		/// Limits only timed emission; Emit and Burst can create particles beyond it.
		/// </summary>
		public int						maxParticles;
		public float					duration;
		public bool						loop;
		public float					startDelay;
		public float[]					lifetime;
		public float[]					startSpeed;
		public float[]					endSpeed;
		public float[]					startSize;
		public float[]					endSize;
		public float[]					startRotation;
		public float[]					endRotation;
		public Color[]					startColor;
		public Color[]					endColor;
		public float					gravityModifier;
		/// <summary>
		/// World reparents each new particle to this object's parent, so later moves of this object
		/// do not carry it along; Local keeps it as a child.
		/// </summary>
		public SimulationSpace			simulationSpace;

		// 방출
		public bool						enableEmission;
		public float					emissionRate;
		/// <summary>
		/// The Time.time at which timed emission may fire next; Awake's value of -1 lets the first
		/// playing step emit at once.
		/// </summary>
		public float					nextEmission;

		// 도형
		public bool						enableShape;
		public Shape					shape;
		public float					radius;
		public Vector3					size;
		public bool						emitFromShell;
		public bool						randomDirection;

		public int		particleCount
		{
			get { return particles.Count; }
		}

		#region SetArguments

		// Set
		public void							SetLifetime(float _min, float _max)
		{
			lifetime = new float[] { _min, _max };
		}

		/// <summary>
		/// Stores an equal min and max, and Random.Range then returns that same value, so the
		/// result matches a one-entry array.
		/// </summary>
		public void							SetLifetime(float _value)
		{
			SetLifetime(_value, _value);
		}

		public void							SetStartSpeed(float _min, float _max)
		{
			startSpeed = new float[] { _min, _max };
		}

		public void							SetStartSpeed(float _value)
		{
			startSpeed = new float[] { _value };
		}

		public void							SetEndSpeed(float _min, float _max)
		{
			endSpeed = new float[] { _min, _max };
		}

		public void							SetEndSpeed(float _value)
		{
			endSpeed = new float[] { _value };
		}

		public void							SetStartSize(float _min, float _max)
		{
			startSize = new float[] { _min, _max };
		}

		public void							SetStartSize(float _value)
		{
			startSize = new float[] { _value };
		}

		public void							SetEndSize(float _min, float _max)
		{
			endSize = new float[] { _min, _max };
		}

		public void							SetEndSize(float _value)
		{
			endSize = new float[] { _value };
		}

		public void							SetStartRotation(float _min, float _max)
		{
			startRotation = new float[] { _min, _max };
		}

		public void							SetStartRotation(float _value)
		{
			startRotation = new float[] { _value };
		}

		public void							SetEndRotation(float _min, float _max)
		{
			endRotation = new float[] { _min, _max };
		}

		public void							SetEndRotation(float _value)
		{
			endRotation = new float[] { _value };
		}

		public void							SetStartColor(Color _colorA, Color _colorB)
		{
			startColor = new Color[] { _colorA, _colorB };
		}

		public void							SetStartColor(Color _color)
		{
			startColor = new Color[] { _color };
		}

		public void							SetEndColor(Color _colorA, Color _colorB)
		{
			endColor = new Color[] { _colorA, _colorB };
		}

		public void							SetEndColor(Color _color)
		{
			endColor = new Color[] { _color };
		}

		/// <summary>
		/// Takes alternating keys and values, for example SetArguments("duration", 3.0f, "loop",
		/// true); an odd count logs an error and changes nothing, and a repeated key makes
		/// Dictionary.Add throw.
		/// </summary>
		protected void						SetArguments(params object[] _args)
		{
			// 만약 짝수가 아닐경우
			if (_args.Length % 2 != 0)
			{
				Debug.LogError("ParticleSystem Error: Requires an even number of arguments!");
				return;
			}

			Dictionary<string, object>	keyToArg = new Dictionary<string, object>();
			int							length = _args.Length / 2;

			// 키와 변수 리스트 변환
			for (int i = 0; i < length; i++)
			{
				// A key that is not a string becomes null, and Dictionary.Add rejects it with an
				// exception.
				string	key = _args[i * 2] as string;
				object	arg = _args[i * 2 + 1];

				keyToArg.Add(key, arg);
			}

			// 파라미터 설정
			SetArguments(keyToArg);
		}

		/// <summary>
		/// Only keys that are present change anything. Scalar values must be boxed as the exact
		/// type: an int 3 given for duration fails the float? cast, and duration keeps its old
		/// value.
		/// </summary>
		protected void						SetArguments(Dictionary<string, object> _keyToArg)
		{
			// A value that is not a Sprite sets source to null.
			if (_keyToArg.ContainsKey("source"))
				source = _keyToArg["source"] as Sprite;
			if (_keyToArg.ContainsKey("duration"))
				duration = (_keyToArg["duration"] as float?).GetValueOrDefault(duration);
			if (_keyToArg.ContainsKey("loop"))
				loop = (_keyToArg["loop"] as bool?).GetValueOrDefault(loop);
			if (_keyToArg.ContainsKey("startDelay"))
				startDelay = (_keyToArg["startDelay"] as float?).GetValueOrDefault(startDelay);

			if (_keyToArg.ContainsKey("lifetime"))
				lifetime = ArgumentToArray<float>(_keyToArg["lifetime"]);
			if (_keyToArg.ContainsKey("startSpeed"))
				startSpeed = ArgumentToArray<float>(_keyToArg["startSpeed"]);
			if (_keyToArg.ContainsKey("endSpeed"))
				endSpeed = ArgumentToArray<float>(_keyToArg["endSpeed"]);
			if (_keyToArg.ContainsKey("startSize"))
				startSize = ArgumentToArray<float>(_keyToArg["startSize"]);
			if (_keyToArg.ContainsKey("endSize"))
				endSize = ArgumentToArray<float>(_keyToArg["endSize"]);
			if (_keyToArg.ContainsKey("startRotation"))
				startRotation = ArgumentToArray<float>(_keyToArg["startRotation"]);
			if (_keyToArg.ContainsKey("endRotation"))
				endRotation = ArgumentToArray<float>(_keyToArg["endRotation"]);
			if (_keyToArg.ContainsKey("startColor"))
				startColor = ArgumentToArray<Color>(_keyToArg["startColor"]);
			if (_keyToArg.ContainsKey("endColor"))
				endColor = ArgumentToArray<Color>(_keyToArg["endColor"]);

			if (_keyToArg.ContainsKey("enableEmission"))
				enableEmission = (_keyToArg["enableEmission"] as bool?).GetValueOrDefault(enableEmission);
			if (_keyToArg.ContainsKey("emissionRate"))
				emissionRate = (_keyToArg["emissionRate"] as float?).GetValueOrDefault(emissionRate);

			if (_keyToArg.ContainsKey("enableShape"))
				enableShape = (_keyToArg["enableShape"] as bool?).GetValueOrDefault(enableShape);
			if (_keyToArg.ContainsKey("shape"))
				shape = (_keyToArg["shape"] as Shape?).GetValueOrDefault(shape);
			if (_keyToArg.ContainsKey("radius"))
				radius = (_keyToArg["radius"] as float?).GetValueOrDefault(radius);
			if (_keyToArg.ContainsKey("size"))
				size = (_keyToArg["size"] as Vector3?).GetValueOrDefault(size);
			if (_keyToArg.ContainsKey("emitFromShell"))
				emitFromShell = (_keyToArg["emitFromShell"] as bool?).GetValueOrDefault(emitFromShell);
			if (_keyToArg.ContainsKey("randomDirection"))
				randomDirection = (_keyToArg["randomDirection"] as bool?).GetValueOrDefault(randomDirection);
		}

		/// <summary>
		/// An argument is one value or a min and max: an array is taken as it is, and a single
		/// value becomes an array of one.
		/// </summary>
		private T[]							ArgumentToArray<T>(object _arg)
		{
			if (_arg is T[])
				return _arg as T[];

			// Unboxing needs the exact type, so a boxed int given for a float setting throws
			// InvalidCastException, unlike scalar keys, which keep their old value.
			return new T[] { (T)_arg };
		}

		#endregion

		#region MonoBehaviour

		/// <summary>
		/// End arrays start empty, so particles keep their start speed, size, rotation and colour
		/// until end values are set; phase Stop means nothing moves until Play is called.
		/// </summary>
		private void		Awake()
		{
			particles = new List<Particle>();

			phase = Phase.Stop;
			source = null;
			maxParticles = 100;
			duration = 5.0f;
			startDelay = 0.0f;
			SetLifetime(5.0f);
			SetStartSpeed(50.0f);
			endSpeed = new float[0];
			SetStartSize(1.0f);
			endSize = new float[0];
			SetStartRotation(0.0f);
			endRotation = new float[0];
			SetStartColor(Color.white);
			endColor = new Color[0];
			gravityModifier = 0.0f;

			enableEmission = true;
			emissionRate = 10.0f;
			nextEmission = -1.0f;

			enableShape = true;
			shape = Shape.Circle;
			radius = 100.0f;
			size = new Vector3(100.0f, 100.0f, 100.0f);
			emitFromShell = false;
			randomDirection = false;
		}

		#endregion

		#region Initialization

		public void							Initialize()
		{
		}

		#endregion

		#region Update

		private void						FixedUpdate()
		{
			switch (phase)
			{
			case Phase.Pause:
			case Phase.Stop:	return;
			}

			// The loop runs backwards because a particle can remove itself from particles through
			// TimeFlow while it is updated.
			for (int i = particles.Count - 1; i >= 0; i--)
				particles[i].OnFixedUpdate();

			// Emission comes after the update loop, so a particle created here is first stepped on
			// the next fixed step.
			Emission();
		}

		private void						Emission()
		{
			if (!enableEmission)
				return;
			if (particleCount >= maxParticles)
				return;
			if (Time.time < nextEmission)
				return;

			// At most one particle is emitted per fixed step. A rate of 10 gives a 0.1 s gap,
			// about every fifth step at a 0.02 s step, and rates above the step frequency still
			// give one per step. A rate of 0 gives an infinite gap and ends emission.
			nextEmission = Time.time + 1.0f / emissionRate;
			Emit();
		}

		public void							Play()
		{
			phase = Phase.Play;
		}

		public void							Pause()
		{
			phase = Phase.Pause;
		}

		public void							Stop()
		{
			phase = Phase.Stop;

			// The count is taken before the loop, and the loop always takes the head because each
			// DestroyParticle shifts the list down.
			for (int count = particles.Count, j = 0; j < count; j++)
				DestroyParticle(particles[0]);
		}

		/// <summary>
		/// Creates a particle at once, whatever the phase, enableEmission, maxParticles or
		/// nextEmission.
		/// </summary>
		public Particle						Emit()
		{
			return CreateParticle();
		}

		/// <summary>
		/// Creates _length particles at once through Emit, with the same lack of limits.
		/// </summary>
		public Particle[]					Burst(int _length)
		{
			var		emitted = new Particle[_length];

			for (int i = 0; i < _length; i++)
				emitted[i] = Emit();

			return emitted;
		}

		/// <summary>
		/// Removes particles the same way Stop does but leaves phase unchanged, so a playing system
		/// keeps emitting.
		/// </summary>
		public void							Clear()
		{
			for (int count = particleCount, j = 0; j < count; j++)
				DestroyParticle(particles[0]);
		}

		#endregion

		public Particle						CreateParticle()
		{
			var		particle = CommonHelper.CreateObject<Particle>(transform);

			particle.parent = this;
			// The global seed at creation becomes the particle's own seed for its per-step draws.
			particle.randomSeed = Random.seed;
			// Initialize runs before the spawn position is set, so its first move applies to the
			// origin and is then overwritten below. It sets a random direction, or the Rectangle
			// and Box one; the outward direction of a Circle or Sphere is set below.
			particle.Initialize();

			Vector3		anchoredPosition3D = Vector3.zero;

			if (enableShape)
			{
				switch (shape)
				{
				case Shape.Circle:
					{
						// Direction is taken from this inner point before any shell projection;
						// normalizing gives the same direction either way.
						Vector2		position = Random.insideUnitCircle * radius;

						if (!randomDirection)
							particle.direction = position.normalized;

						// Shell mode pushes the point out to exactly radius, so (30, 40) with
						// radius 100 becomes (60, 80).
						if (emitFromShell)
							position = position.normalized * radius;

						anchoredPosition3D = position;
					}
					break;
				case Shape.Sphere:
					{
						Vector3		position = Random.insideUnitSphere * radius;

						if (!randomDirection)
							particle.direction = position.normalized;

						if (emitFromShell)
							position = position.normalized * radius;

						anchoredPosition3D = position;
					}
					break;
				case Shape.Rectangle:
					// Points fall evenly over an area the width of size, centred on the system;
					// Rectangle leaves z at 0.
					anchoredPosition3D.x = Random.Range(-size.x / 2.0f, size.x / 2.0f);
					anchoredPosition3D.y = Random.Range(-size.y / 2.0f, size.y / 2.0f);
					break;
				case Shape.Box:
					anchoredPosition3D.x = Random.Range(-size.x / 2.0f, size.x / 2.0f);
					anchoredPosition3D.y = Random.Range(-size.y / 2.0f, size.y / 2.0f);
					anchoredPosition3D.z = Random.Range(-size.z / 2.0f, size.z / 2.0f);
					break;
				}
			}

			particle.rectTransform.anchoredPosition3D =
				anchoredPosition3D;

			// A null source makes this throw, so a sprite must be assigned before any particle is
			// created; the rect takes the texture's pixel size.
			particle.rectTransform.SetWidth(source.texture.width);
			particle.rectTransform.SetHeight(source.texture.height);
			particle.sprite = source;

			switch (simulationSpace)
			{
			case SimulationSpace.World:
				// Reparenting keeps the world position, so the particle stays where it spawned and
				// stops following this object, but it is still tracked in particles.
				particle.transform.SetParent(transform.parent, true);
				break;
			}

			particles.Add(particle);

			return particle;
		}

		public void							DestroyParticle(Particle _particle)
		{
			particles.Remove(_particle);
			// The particle leaves the list at once; Unity destroys the GameObject later in the
			// frame.
			DestroyObject(_particle.gameObject);
		}
	}
}
