/*
 * Describes how to open a repository connection: a Read or Write kind plus the TransactionInfo to
 * run under. Read specifiers carry a default TransactionInfo, while write specifiers carry
 * whatever info the caller passes.
 */
using Galmeria.ModelsRepository.DataProvider.TransactionDescriptions;
using static Galmeria.ModelsRepository.DataProvider.TransactionDescriptions.TransactionDescription;

namespace Galmeria.ModelsRepository.DataProvider.ConnectionSpecifiers
{
	/// <summary>
	/// As a readonly ref struct it lives only on the stack, so it cannot be boxed, stored in a
	/// class field or captured by a lambda.
	/// </summary>
	public readonly ref struct ConnectionSpecifier
	{
		private ConnectionSpecifier(TransactionInfo info, ConnectionType connectionType)
		{
			TransactionInfo = info;
			ConnectionType = connectionType;
		}

		public ConnectionType ConnectionType { get; }

		public TransactionInfo TransactionInfo { get; }

		public static ConnectionSpecifier CreateReadConnectionSpecifier()
		{
			// Default is TransactionDescription.Default, reached through the static using.
			return new ConnectionSpecifier(new(Default, TransactionMode.Default), ConnectionType.Read);
		}

		public static ConnectionSpecifier CreateWriteConnectionSpecifier(TransactionInfo info)
		{
			return new ConnectionSpecifier(info, ConnectionType.Write);
		}
	}
}
