/*
 * Internal contracts for a platform client, which builds platform configuration and token clients
 * and fetches player stats through a status callback. TokenClient offers both blocking and
 * callback-based email lookup, plus token access.
 */
using System;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames {
	internal interface IClientImpl {
		GooglePlayGames.Native.PInvoke.PlatformConfiguration CreatePlatformConfiguration();
		TokenClient CreateTokenClient(string playerId, bool reset);
		void GetPlayerStats(IntPtr apiClientPtr, Action<CommonStatusCodes, PlayerStats> callback);
	}

	internal delegate void ReportProgress(string id, double progress, Action<bool> callback);

	internal interface TokenClient {
		string GetEmail();
		void GetEmail(Action<CommonStatusCodes, string> callback);
		string GetAccessToken();
		void GetIdToken(string serverClientId, Action<string> idTokenCallback);
		void SetRationale(string rationale);
	}
}
