global using System;
global using System.Diagnostics.CodeAnalysis;
global using Galmeria.CommonValueObjects;
global using Galmeria.Functional;
global using Guard;
global using JetBrains.Annotations;
