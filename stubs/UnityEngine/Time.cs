// The engine's stand-in: game time, advanced by the Runner's frames.
namespace UnityEngine
{
	public static class Time
	{
		const float MaximumDeltaTime = 1f / 3f;

		static float s_TimeScale = 1f;
		static float s_FrameDeltaTime;
		static float s_FixedTime;
		static bool s_InFixedStep;
		static float s_Time;

		// Scaled seconds since the start; during FixedUpdate, the fixed clock.
		public static float time { get { return s_InFixedStep ? s_FixedTime : s_Time; } }

		public static float deltaTime { get { return s_InFixedStep ? fixedDeltaTime : s_FrameDeltaTime; } }

		public static float smoothDeltaTime { get; private set; }

		public static float realtimeSinceStartup { get; private set; }

		public static int frameCount { get; private set; }

		public static float fixedDeltaTime { get; set; } = 0.02f;

		public static float timeScale
		{
			get { return s_TimeScale; }
			set { s_TimeScale = value < 0f ? 0f : value; }
		}

		internal static void BeginFrame(float unscaled)
		{
			frameCount++;
			realtimeSinceStartup += unscaled;
			s_FrameDeltaTime = unscaled * s_TimeScale;
			s_Time += s_FrameDeltaTime;
			smoothDeltaTime = frameCount == 1 ? s_FrameDeltaTime : smoothDeltaTime + (s_FrameDeltaTime - smoothDeltaTime) * 0.2f;
		}

		// True while a fixed step of fixedDeltaTime is still owed to the frame's time; a long
		// frame owes at most a third of a second of steps.
		internal static bool BeginFixedStep()
		{
			if (s_Time - s_FixedTime > MaximumDeltaTime) s_FixedTime = s_Time - MaximumDeltaTime;
			if (fixedDeltaTime <= 0f || s_FixedTime + fixedDeltaTime > s_Time) return false;
			s_FixedTime += fixedDeltaTime;
			s_InFixedStep = true;
			return true;
		}

		internal static void EndFixedStep() { s_InFixedStep = false; }
	}
}
