using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using FenveTor;
using System.Diagnostics;
using FenveTor.EnterpriseService.Contracts.Discovery.Data;
using FenveTor.Logging;
using FenveTor.EnterpriseService.Common.Supports;

namespace GALDALIA
{
	/// <summary>
	///	Define axaminacao para controle da execucacao.
	/// </summary>
	public class Tracer
	{
		/// <summary>
		/// Tipos de exames que podem ser monitorados
		/// </summary>
		public enum TraceKind
		{
			/// <summary>
			/// Inicializa Job (carga de dados, chamadas dos outros webservices do sistema)
			/// </summary>
			InitializeJob,
			/// <summary>
			/// Inicia a execução do job (chamada da Business)
			/// </summary>
			StartJob,
			/// <summary>
			/// Processa documento (mudança da indexação até gravar o arquivo e salvar a mudança de indexação)
			/// </summary>
			ProcessItem,
			/// <summary>
			/// Finaliza Job (gravar as tranzatables, gerar logs)
			/// </summary>
			FinalizeJob,
			/// <summary>
			/// Exportação em lote
			/// </summary>
			BatchExport,
			// Name the vault module's sync provider uses.
			Debug
		}

		private string Name { get; set; }
		private string LogPath { get; set; }
		private TraceKind Kind { get; set; }
		
		private IntPtr RootMethodHandle;
		private string RootMethodName;

		private Stopwatch Stopwatch { get; set; }
		private List<Tuple<long, string, string>> DataItemList { get; set; }

		/// <summary>
		/// Inicia a trilha do exame, informando o tipo de exame que está sendo executado
		/// </summary>
		/// <param name="kind">Tipo de Exame</param>
		/// <param name="format">Descrição do ponto inciial</param>
		/// <param name="arg">Parãmetros para formatar a descrição</param>
		public static void Start(TraceKind kind, string format, params object[] arg)
		{
			// Tracing is active only while this folder already exists under the temp directory;
			// nothing here creates it.
			string logPath = Path.Combine(FenveTor.EnterpriseService.Common.Supports.CommonUtilities.GetTempDirectory(), "BCTrace");
			// verifica se a pasta existe... se não existe aborta
			if (!Directory.Exists(logPath))
			{
				// Clears any tracer left in the call context so later Trace and Stop calls do
				// nothing.
				CallContextData = null;
			}
			else
			{
				// A tracer already in the call context is reused, so a nested Start adds a row to
				// the running trace instead of opening a new file.
				Tracer tracer = CallContextData;
				if (tracer == null)
				{
					// The format is applied here and again below, so the first Start call records
					// its description twice: once as the tracer name and once as a row.
					tracer = new Tracer(kind, string.Format(format, arg), logPath);
				}
				CallContextData = tracer;

                // Grava o log inicial do Start
                tracer.Append(string.Format(format, arg), tracer.StackTrace);
			}
		}

		/// <summary>
		/// Identifica um ponto de controle
		/// </summary>
		/// <param name="format">Descrição</param>
		/// <param name="arg">Parâmetros</param>
		public static long Trace(string format, params object[] arg)
		{
			Tracer tracer = CallContextData;
			if (tracer == null)
			{
				// Zero means no trace is active; callers subtract it from later readings as a
				// baseline.
				return 0;
			}
			tracer.Append(string.Format(format, arg), tracer.StackTrace);
			// Milliseconds since the tracer's stopwatch restarted, which TraceFunction and
			// TraceAction use as the "before" mark.
			return tracer.Stopwatch.ElapsedMilliseconds;
		}

		/// <summary>
		/// Identifica um ponto de controle
		/// </summary>
		/// <param name="description">Descrição</param>
		/// <param name="function">Função</param>
		public static T TraceFunction<T>(string description, Func<T> function)
		{
			// Stays zero when no tracer is active, so the "After" row is skipped rather than given
			// a bogus delta.
			long before = 0;
			Tracer tracer = CallContextData;
			if (tracer != null)
			{
				before = Trace("Before {0}", description);
			}

			// The function runs whether or not tracing is on; an exception skips the "After" row.
			T result = function();

			if (tracer != null)
			{
				// Example: before = 120 and elapsed = 470 give "(350 ms)".
				Trace("After {0} ({1} ms)", description, tracer.Stopwatch.ElapsedMilliseconds - before);
			}

			return result;
		}

		/// <summary>
		/// Identifica um ponto de controle
		/// </summary>
		/// <param name="description">Descrição</param>
		/// <param name="function">Ação</param>
		public static void TraceAction(string description, Action function)
		{
			long before = 0;
			Tracer tracer = CallContextData;
			if (tracer != null)
			{
				before = Trace("Before {0}", description);
			}

			// An exception from the action propagates and no "After" row is written.
			function();

			if (tracer != null)
			{
				Trace("After {0} ({1} ms)", description, tracer.Stopwatch.ElapsedMilliseconds - before);
			}
		}

		/// <summary>
		/// Finaliza a trilha e cria o log
		/// </summary>
		public static void Stop(bool flush = false)
		{
			Tracer tracer = CallContextData;
			if (tracer == null)
			{
				return;
			}

			// The stopwatch stops before the last row, so "End Trace" and the file name both carry
			// the final elapsed time.
			tracer.Stopwatch.Stop();
			Trace("End Trace");
			tracer.CreateReport(flush);

			// Cleared even though the report write may still be running on another task.
			CallContextData = null;
		}

		/// <summary>
		/// Cria um novo ponto de controle
		/// </summary>
		/// <param name="name">Descrição do ponto de controle</param>
		private Tracer(TraceKind kind, string name, string logPath)
		{
			Kind = kind;
			Name = name;
			LogPath = logPath;

			Stopwatch = new Stopwatch();
			DataItemList = new List<Tuple<long, string, string>>();

			// Skips two frames (this constructor and Start) so the root is the method that called
			// Start.
			StackTrace st = new StackTrace(2);
			var method = st.GetFrames()[0].GetMethod();
			RootMethodHandle = method.MethodHandle.Value;
			RootMethodName = method.Name;

			// Reset gives the "Start" row a time of zero; Restart then begins timing from this
			// point.
			Stopwatch.Reset();
			Append("Start", RootMethodName);
			Stopwatch.Restart();
		}

		private static Tracer CallContextData
		{
			// CallContext data flows with the logical call, so each call chain keeps its own
			// tracer under this key.
			get => System.Runtime.Remoting.Messaging.CallContext.GetData("_BCTracer_") as Tracer;
			set => System.Runtime.Remoting.Messaging.CallContext.SetData("_BCTracer_", value);
		}

		private string StackTrace
		{
			get
			{
				// Skips this getter and its caller, keeps only frames from types whose full name
				// starts with "FenveTor" outside the business core, drops compiler-generated names
				// containing '<', and orders frames outermost first.
				var methods = new StackTrace(2).GetFrames().
					Select(f => f.GetMethod()).
					Where(p => p.DeclaringType.FullName.StartsWith("FenveTor")).
					Where(p => !p.DeclaringType.FullName.StartsWith("FenveTor.ExplorerServer.Business.Core")).
					Where(p => !p.Name.Contains('<')).
					Reverse();

				// pula os métodos que precedem este método
				var index = Array.FindIndex(methods.ToArray(), m => m.MethodHandle.Value == RootMethodHandle);

				// Skip uses the root's position in the unfiltered list while generic methods are
				// removed first, so a generic frame before the root shifts the cut. FindIndex
				// returns -1 when the root is absent, and Skip(-1) keeps everything.
				var ret = methods.Where(m => !m.IsGenericMethod).Select(m => m.Name).Skip(index);

				return string.Join(".", ret.ToArray());
			}
		}

		private void Append(string description, string stackTrace)
		{
			DataItemList.Add(Tuple.Create(Stopwatch.ElapsedMilliseconds, description, stackTrace));
		}

		private void CreateReport(bool flush)
		{
			StringBuilder builder = new StringBuilder();
			// The header separates its last column with a comma while the data rows use
			// semicolons.
			builder.AppendLine("Total(msec);Delta(msec);Description,Call stack");
			long last = 0;
			foreach (var item in DataItemList)
			{
				// Each row holds the total time, the delta from the previous row and two escaped
				// texts, with numbers padded to seven digits. Example: 42 then 57 give
				// 0000042;0000042 and 0000057;0000015.
				builder.AppendLine(string.Format("{0:0000000};{1:0000000};{2};{3}", item.Item1, item.Item1 - last, EscapeString(item.Item2), EscapeString(item.Item3)));
				last = item.Item1;
			}

			// grava o log
			if (Directory.Exists(LogPath))
			{
				TextFileLogger f = new TextFileLogger(LogPath, CalculateFileName());
				f.WriteLog(builder, LogCategory.Trace, LogPriority.Normal, flush);
			}
		}

		private string EscapeString(string value)
		{
			// Null or blank values are returned unchanged.
			if (!string.IsNullOrWhiteSpace(value))
			{
				value = value.Replace("\"", "\"\"");
				if (value.Contains(";"))
				{
					// Quotes are doubled first; the value is wrapped in quotes only when it
					// contains the ';' separator.
					value = string.Format("\"{0}\"", value);
				}
			}
			return value;
		}

		private string CalculateFileName()
		{
			DateTime now = DateTime.UtcNow;
			// Uses UTC time with the trace kind and total milliseconds, e.g.
			// 20240105_093012_ProcessItem_001234ms.csv; two traces of the same kind ending in the
			// same second with equal totals overwrite each other.
			return string.Format("{0:0000}{1:00}{2:00}_{3:00}{4:00}{5:00}_{6}_{7:000000}ms.csv", now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second, Kind.ToString(), Stopwatch.ElapsedMilliseconds);
		}
	}

	public class TextFileLogger : ILogger
	{
		private string _logPath;
		private string _fileName;
		public TextFileLogger(string logPath, string fileName)
		{
			_logPath = logPath;
			_fileName = fileName;
		}

		public void WriteLog(object message, LogCategory category, LogPriority priority)
		{
			WriteLog(message, category, priority, false);
		}

		public void WriteLog(object message, LogCategory category, LogPriority priority, bool synchronous)
		{
			// Nothing is written when the path is blank or the message is null.
			if (!string.IsNullOrWhiteSpace(_logPath) && message != null)
			{
				// otimiza o processo evitando aguardar o termino da gravação do log
				Action wt = () => File.WriteAllText(Path.Combine(_logPath, _fileName), message.ToString());
				if (synchronous)
					wt();
				else
					System.Threading.Tasks.Task.Factory.StartNew(wt);
			}
		}
	}
}
