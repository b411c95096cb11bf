/*
 * NXBase is an immutable descriptor for a data base: either file-backed, or in memory with its
 * node list held directly, built only through the three factory methods.
 */
using System;
using System.Collections.Generic;
namespace WelreLio.Core.DataExchange.Converters
{
	public sealed class NXBase
	{
		public Guid Id { get; }
		public string Name { get; }
		public string FileName { get; }

		public bool IsInMemory { get; }

		public List<WelreLio.Core.Model.NodeInfo> Nodes { get; }

		private NXBase(Guid id, string name, string fileName, bool isInMemory, List<WelreLio.Core.Model.NodeInfo> nodes)
		{
			this.Id = id;
			this.Name = name;
			this.FileName = fileName;
			this.IsInMemory = isInMemory;
			this.Nodes = nodes;
		}

		public static NXBase FromFile(string fileName)
		{
			// A file-backed base has an empty id and name and starts with an empty node list.
			return new NXBase(Guid.Empty, "", fileName, false, new List<WelreLio.Core.Model.NodeInfo>());
		}

		public static NXBase Create(Guid id, string name, Guid rootId)
		{
			// The list is seeded with a single Root entry linking this base's id to rootId.
			return new NXBase(id, name, "", true, new List<WelreLio.Core.Model.NodeInfo>
			{
				new WelreLio.Core.Model.NodeInfo(id, rootId, WelreLio.Core.Model.NodeKind.Root)
			});
		}

		public static NXBase FromNodes(Guid id, string name, List<WelreLio.Core.Model.NodeInfo> nodes)
		{
			// The caller's list is stored by reference, so later changes to it show through Nodes.
			return new NXBase(id, name, "", true, nodes);
		}
	}
}
