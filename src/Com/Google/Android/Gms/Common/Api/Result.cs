/*
 * Interfaces for results that carry a Status, and callbacks that receive one typed result.
 */
namespace Com.Google.Android.Gms.Common.Api {
	public interface Result {
		Status getStatus();
	}

	public interface ResultCallback<R> where R : Result {
		void onResult(R result);
	}
}
