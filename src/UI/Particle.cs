/*
 * A UI Image that acts as one particle of its owning ParticleSystem. The system creates it, calls
 * Initialize once, then calls OnFixedUpdate on every fixed step. Lifetime, rotation rate and
 * direction are drawn once in Initialize. Speed, size and colour are drawn again on every step
 * from the same saved seed, so each particle keeps its own start and end values without storing
 * them. Each step moves, turns, scales and tints the particle by how much of its lifetime has
 * passed, then drains its energy; at zero energy the system destroys it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ValvaTix.UI
{
	public class Particle
		: Image
	{
		/// <summary>
		/// Total life in seconds. Energy counts down from this value, so (lifetime - energy) /
		/// lifetime runs from 0 at birth to 1 at death; for example, lifetime 5 and energy 2 give
		/// 0.6.
		/// </summary>
		public float		lifetime;
		public float		energy;
		public float		size;
		public Vector3		direction;
		public Vector3	velocity;
		public Vector3	angularVelocity;
		public int		randomSeed;
		public MonoBehaviour	parent;

		/// <summary>
		/// This resolves to the ParticleSystem in this namespace, not Unity's, and the as-cast
		/// gives null if parent is any other MonoBehaviour.
		/// </summary>
		public ParticleSystem	particleSystem
		{
			get { return parent as ParticleSystem; }
		}

		#region MonoBehaviour

		protected override void		Awake()
		{
			base.Awake();
		}

		#endregion

		#region Initialization

		public void		Initialize()
		{
			DefineLifetime();
			DefineAngularVelocity();
			DefineDirection();

			energy = lifetime;

			var		oldSeed = Random.seed;

			// Reseeding makes Translate, Scale and Paint draw the same values here as on every
			// later step, so their order and their number of Random draws must stay the same as in
			// OnFixedUpdate or the picks will shift.
			Random.seed = randomSeed;

			Translate();
			Rotate();
			Scale();
			Paint();

			// This hands the global random stream back in the state it had before the reseed.
			Random.seed = oldSeed;
		}

		#endregion

		#region Update

		public void		OnFixedUpdate()
		{
			var		oldSeed = Random.seed;

			Random.seed = randomSeed;

			Translate();
			Rotate();
			Scale();
			Paint();

			Random.seed = oldSeed;

			TimeFlow();
		}

		private void		DefineDirection()
		{
			// Without a shape, direction keeps its current value (zero for a new particle), so
			// only gravity moves the particle.
			if (!particleSystem.enableShape)
				return;

			if (!particleSystem.randomDirection)
			{
				switch (particleSystem.shape)
				{
				case ParticleSystem.Shape.Circle:
				case ParticleSystem.Shape.Sphere:
					// During Initialize the particle still sits at the origin, so this normalizes
					// zero; CreateParticle sets the outward direction afterwards.
					direction = rectTransform.anchoredPosition3D.normalized;
					break;
				case ParticleSystem.Shape.Rectangle:
				case ParticleSystem.Shape.Box:
					// Rectangle and Box particles move straight along negative z.
					direction = new Vector3(0.0f, 0.0f, -1.0f);
					break;
				}
			}
			else
			{
				switch (particleSystem.shape)
				{
				case ParticleSystem.Shape.Sphere:
				case ParticleSystem.Shape.Box:
					direction = Random.insideUnitSphere.normalized;
					break;
				case ParticleSystem.Shape.Circle:
				case ParticleSystem.Shape.Rectangle:
					// The 2D value becomes a Vector3 with z 0, so circle and rectangle directions
					// stay in the xy plane.
					direction = Random.insideUnitCircle.normalized;
					break;
				}
			}
		}

		private void		DefineLifetime()
		{
			// Any length other than 1 or 2 leaves lifetime as it was.
			switch (particleSystem.lifetime.Length)
			{
			case 1:
				lifetime = particleSystem.lifetime[0];
				break;
			case 2:
				lifetime = Random.Range(particleSystem.lifetime[0], particleSystem.lifetime[1]);
				break;
			}
		}

		private void		DefineAngularVelocity()
		{
			float		x = 0.0f;
			float		y = 0.0f;

			switch (particleSystem.startRotation.Length)
			{
			case 1:
				x = particleSystem.startRotation[0];
				break;
			case 2:
				x = Random.Range(particleSystem.startRotation[0], particleSystem.startRotation[1]);
				break;
			}
			switch (particleSystem.endRotation.Length)
			{
			case 0:
				y = x;
				break;
			case 1:
				y = particleSystem.endRotation[0];
				break;
			case 2:
				y = Random.Range(particleSystem.endRotation[0], particleSystem.endRotation[1]);
				break;
			}

			// This spreads the change from start to end rotation over the lifetime as degrees per
			// second about z; for example, 0 to 360 over 5 s gives 72.
			angularVelocity.z = (y - x) / lifetime;
		}

		private void		Translate()
		{
			// 시작과 끝 이동 속도 선형 보간

			// 시작과 끝 이동 속도 선형 보간을 위해 무작위 속도 결정
			float		startSpeed = 0.0f;
			float		endSpeed = 0.0f;

			switch (particleSystem.startSpeed.Length)
			{
			case 1:
				startSpeed = particleSystem.startSpeed[0];
				break;
			case 2:
				startSpeed = Random.Range(particleSystem.startSpeed[0], particleSystem.startSpeed[1]);
				break;
			}

			switch (particleSystem.endSpeed.Length)
			{
			case 0:
				// An empty end array keeps the speed constant.
				endSpeed = startSpeed;
				break;
			case 1:
				endSpeed = particleSystem.endSpeed[0];
				break;
			case 2:
				endSpeed = Random.Range(particleSystem.endSpeed[0], particleSystem.endSpeed[1]);
				break;
			}

			float		rate = (lifetime - energy) / lifetime;

			velocity = direction * Mathf.Lerp(startSpeed, endSpeed, rate);
			// (lifetime - energy) / fixedDeltaTime counts the steps so far, so gravity times
			// gravityModifier is added once per step; with gravity (0, -9.81) and modifier 1,
			// velocity has gained (0, -98.1) after ten steps.
			velocity += (lifetime - energy) / Time.fixedDeltaTime * (Vector3)Physics2D.gravity * particleSystem.gravityModifier;

			// When called from FixedUpdate, Time.deltaTime equals the fixed step length.
			rectTransform.anchoredPosition3D += velocity * Time.deltaTime;
		}

		private void		Rotate()
		{
			// Rotation adds to the current angles rather than being set from the elapsed time.
			rectTransform.localEulerAngles += angularVelocity * Time.deltaTime;
		}

		private void		Scale()
		{
			// 시작과 끝 크기 선형 보간

			// 시작과 끝 크기 선형 보간을 위해 무작위 크기 결정
			float		startSize = 0.0f;
			float		endSize = 0.0f;

			switch (particleSystem.startSize.Length)
			{
			case 1:
				startSize = particleSystem.startSize[0];
				break;
			case 2:
				startSize = Random.Range(particleSystem.startSize[0], particleSystem.startSize[1]);
				break;
			}

			switch (particleSystem.endSize.Length)
			{
			case 0:
				endSize = startSize;
				break;
			case 1:
				endSize = particleSystem.endSize[0];
				break;
			case 2:
				endSize = Random.Range(particleSystem.endSize[0], particleSystem.endSize[1]);
				break;
			}

			float		rate = (lifetime - energy) / lifetime;

			// Size is a uniform multiplier on a rect that CreateParticle has already sized to the
			// sprite's texture.
			rectTransform.localScale = Vector3.one * Mathf.Lerp(startSize, endSize, rate);
		}

		private void		Paint()
		{
			// 시작과 끝 색상 선형 보간
			Color		startColor = Color.white;
			Color		endColor = Color.white;

			// 시작과 끝 색상 선형 보간을 위해 무작위 색상 결정
			switch (particleSystem.startColor.Length)
			{
			case 1:
				startColor = particleSystem.startColor[0];
				break;
			case 2:
				// Each channel is drawn separately between the two colours' values, so their order
				// does not matter and the result can fall off the line between them; red and blue
				// give any r and b from 0 to 1, with g 0.
				startColor.r = Random.Range(Mathf.Min(particleSystem.startColor[0].r, particleSystem.startColor[1].r), Mathf.Max(particleSystem.startColor[0].r, particleSystem.startColor[1].r));
				startColor.g = Random.Range(Mathf.Min(particleSystem.startColor[0].g, particleSystem.startColor[1].g), Mathf.Max(particleSystem.startColor[0].g, particleSystem.startColor[1].g));
				startColor.b = Random.Range(Mathf.Min(particleSystem.startColor[0].b, particleSystem.startColor[1].b), Mathf.Max(particleSystem.startColor[0].b, particleSystem.startColor[1].b));
				startColor.a = Random.Range(Mathf.Min(particleSystem.startColor[0].a, particleSystem.startColor[1].a), Mathf.Max(particleSystem.startColor[0].a, particleSystem.startColor[1].a));
				break;
			}

			switch (particleSystem.endColor.Length)
			{
			case 0:
				endColor = startColor;
				break;
			case 1:
				endColor = particleSystem.endColor[0];
				break;
			case 2:
				endColor.r = Random.Range(Mathf.Min(particleSystem.endColor[0].r, particleSystem.endColor[1].r), Mathf.Max(particleSystem.endColor[0].r, particleSystem.endColor[1].r));
				endColor.g = Random.Range(Mathf.Min(particleSystem.endColor[0].g, particleSystem.endColor[1].g), Mathf.Max(particleSystem.endColor[0].g, particleSystem.endColor[1].g));
				endColor.b = Random.Range(Mathf.Min(particleSystem.endColor[0].b, particleSystem.endColor[1].b), Mathf.Max(particleSystem.endColor[0].b, particleSystem.endColor[1].b));
				endColor.a = Random.Range(Mathf.Min(particleSystem.endColor[0].a, particleSystem.endColor[1].a), Mathf.Max(particleSystem.endColor[0].a, particleSystem.endColor[1].a));
				break;
			}

			float		rate = (lifetime - energy) / lifetime;

			color = Color.Lerp(startColor, endColor, rate);
		}

		private void		TimeFlow()
		{
			// Energy drains after the step is drawn, so the first update still shows rate 0, and
			// the particle is removed on the step where its energy reaches zero.
			energy = Mathf.Max(0.0f, energy - Time.fixedDeltaTime);

			if (energy > 0.0f)
				return;

			// This removes the particle from the list that the system is looping over; the system
			// walks that list backwards, so no other particle is skipped.
			particleSystem.DestroyParticle(this);
		}

		#endregion
	}
}
