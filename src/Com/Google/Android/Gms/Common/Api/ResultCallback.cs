using UnityEngine;
#pragma warning disable 1591

namespace Com.Google.Android.Gms.Common.Api {
  /// <summary>
  /// Base type for request results; ResultCallback only accepts types that implement it.
  /// </summary>
  public interface Result {
    Status getStatus();
  }//interface Result
}//namespace Com.Google.Android.Gms.Common.Api
#pragma warning restore 1591
#pragma warning disable 1591

namespace Com.Google.Android.Gms.Common.Api {
  /// <summary>Interface for handling callbacks for requests which return a Result.</summary>
  public interface ResultCallback<R> where R : Result {
    /// <summary>Called when a Result has been made available.</summary>
    void onResult(R arg_Result_1);
  }//interface ResultCallback<R> where R : Result 
}//namespace Com.Google.Android.Gms.Common.Api
#pragma warning restore 1591
