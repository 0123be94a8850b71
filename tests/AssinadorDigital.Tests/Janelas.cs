/*
 * Test helper that runs an action while a Windows Forms timer answers each modal window the action
 * opens, and records those windows and the text of any message boxes. Two reflection helpers read
 * private fields and call private methods, searching up a type's base chain. Timer ticks run on
 * this thread's message loop, so they fire only while the action pumps messages, as a modal
 * window's own loop does. Windows that appear after the action returns are not answered, because
 * the timer is disposed then.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace AssinadorDigital.Tests
{
    /// <summary>
    /// Answers the modal windows that an action opens, as a user would, and keeps what they said.
    /// </summary>
    internal class Janelas
    {
        /// <summary>
        /// Every modal window answered, in the order the timer found it. Later ticks also use this
        /// list to skip a window that has not closed yet.
        /// </summary>
        public readonly List<Form> Abertas = new List<Form>();
        public readonly List<string> Mensagens = new List<string>();

        /// <summary>
        /// Runs acao; each window it opens is kept and closed with the answer resposta gives.
        /// </summary>
        public static Janelas Durante(Action acao, Func<Form, DialogResult> resposta)
        {
            var janelas = new Janelas();
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (sender, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                    {
                        if (!form.Visible || !form.Modal || janelas.Abertas.Contains(form))
                            continue;
                        janelas.Abertas.Add(form);
                        // Only forms with a private msgbox_text field add a line, written as the
                        // caption, a colon and space, then that text.
                        FieldInfo texto = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                        if (texto != null)
                            janelas.Mensagens.Add(form.Text + ": " + texto.GetValue(form));
                        // Setting DialogResult on a modal form ends its modal loop and hands the
                        // answer back to whoever opened it.
                        form.DialogResult = resposta(form);
                    }
                };
                timer.Start();
                acao();
            }
            return janelas;
        }

        public static Janelas Durante(Action acao)
        {
            return Durante(acao, form => DialogResult.OK);
        }

        public static object Campo(object objeto, string nome)
        {
            Type tipo = objeto.GetType();
            // Walks up from the runtime type because GetField with NonPublic does not return
            // private fields declared on base types. The field must exist somewhere in the chain.
            while (tipo.GetField(nome, BindingFlags.NonPublic | BindingFlags.Instance) == null)
                tipo = tipo.BaseType;
            return tipo.GetField(nome, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(objeto);
        }

        public static object Chamar(object objeto, string metodo, params object[] argumentos)
        {
            Type tipo = objeto.GetType();
            while (tipo.GetMethod(metodo, BindingFlags.NonPublic | BindingFlags.Instance) == null)
                tipo = tipo.BaseType;
            return tipo.GetMethod(metodo, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(objeto, argumentos);
        }
    }
}
