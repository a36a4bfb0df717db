/*
 * A plain settable property bag holding a kind id, a message, a current and a maximum step, an
 * error code and an indeterminate flag; no member checks or relates these values.
 */
namespace LORDEZO.Core {
	/// <summary>
	/// LongOperationProviderArguments 的摘要说明。
	/// </summary>
	public class LongOperationProviderArguments {

		public LongOperationProviderArguments() {
		}

		public LongOperationProviderArguments(LongOperationArgumentType id) {
			this.Id = id;
		}

		public LongOperationArgumentType Id { get; set; }

		public string Message { get; set; }

		public int MaximumStep { get; set; }

		public int Step { get; set; }

        public int ErrorCode { get; set; }

		public bool UseIndeterminate { get; set; }
	}
}
