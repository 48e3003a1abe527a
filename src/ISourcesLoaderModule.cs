/*
 * Loads models from sources. One overload turns a params list of SourceInfo into an array. The
 * others turn a SourceInfoCollection into SourceInfo–model pairs; the last of these also takes
 * threading options and a SourceModelCollection.
 */
using System.Collections.Generic;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.Options;
using Quest.Schema.Common.Interfaces.Sources;
using Quest.Shared.Processing;
using Quest.Shared.Processing.Threading;

namespace Quest.Schema.Common
{
	public interface ISourcesLoaderModule
	{
		ISingleModel[] Load(ICallBack callback, OptionsStorage options, params SourceInfo[] sourceInfos);
		List<KeyValuePair<SourceInfo, ISingleModel>> Load(ICallBack callback, SourceInfoCollection collection, OptionsStorage options);
		List<KeyValuePair<SourceInfo, ISingleModel>> Load(ICallBack callback, SourceInfoCollection collection,
														  MultiThreadingOptions threadOptions, SourceModelCollection models,
														  OptionsStorage options);
	}
}
