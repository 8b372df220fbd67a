/*
 * Declares attributes that carry no data and may be placed only on assemblies, plus one sealed
 * attribute that holds a title, a description and a file extension for a plugin factory.
 */
using System;

namespace Spatial.RADF.Core
{
	[AttributeUsage(AttributeTargets.Assembly)]
	public class CommandContainerAttribute : Attribute
	{
		public CommandContainerAttribute()
		{
		}
	}

	[AttributeUsage(AttributeTargets.Assembly)]
	public class DocumentCompatibleTypeContainerAttribute : Attribute
	{
		public DocumentCompatibleTypeContainerAttribute()
		{
		}
	}

	[AttributeUsage(AttributeTargets.Assembly)]
	public class MenuOpContainerAttribute : Attribute
	{
		public MenuOpContainerAttribute()
		{
		}
	}

	/// <summary>
	/// Has no AttributeUsage, so it takes the default: any target, at most one instance per target,
	/// inherited by derived types.
	/// </summary>
	public sealed class PluginFactoryAttribute : Attribute
	{
		private string _fileExtention;
		private string _title;
		private string _description;

		/// <summary>
		/// The arguments come as title, description, extension, which is not the order the fields
		/// are declared in.
		/// </summary>
		public PluginFactoryAttribute(string title, string description, string fileExtention)
		{
			_fileExtention = fileExtention;
			_title = title;
			_description = description;
		}

		public string FileExtention
		{
			get { return _fileExtention; }
		}

		public string Title
		{
			get { return _title; }
		}
		public string Description
		{
			get { return _description; }
		}
	}

	[AttributeUsage(AttributeTargets.Assembly)]
	public class RecipeContainerAttribute : Attribute
	{
		public RecipeContainerAttribute()
		{
		}
	}
}
