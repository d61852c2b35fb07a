/*
 * Builds the web host on an Autofac container filled by the engine's dependency registrars, adds
 * cookie authentication and controllers, and serves requests; authentication runs before
 * authorization so the user is known when access is checked.
 */
using Autofac;
using Autofac.Extensions.DependencyInjection;
using Microsoft.AspNetCore.Authentication.Cookies;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using RALVAVEX.Core;
using RALVAVEX.Core.Infrastructure;

var builder = WebApplication.CreateBuilder(args);

//the engine runs the dependency registrars when the container is built
builder.Host.UseServiceProviderFactory(new AutofacServiceProviderFactory());
builder.Host.ConfigureContainer<ContainerBuilder>((context, container) => EngineContext.Current.RegisterDependencies(container, builder.Configuration));

builder.Services.AddHttpContextAccessor();
builder.Services.AddScoped<IWebHelper, WebHelper>();
builder.Services.AddAuthentication(CookieAuthenticationDefaults.AuthenticationScheme).AddCookie();
builder.Services.AddAuthorization();
builder.Services.AddControllers();

var app = builder.Build();
// Must follow Build: until this is set, EngineContext.Current.Resolve has no provider to use.
EngineContext.Current.ServiceProvider = app.Services;

app.UseAuthentication();
app.UseAuthorization();
app.MapDefaultControllerRoute();
app.Run();
